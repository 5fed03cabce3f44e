using System.Collections.Generic;

namespace TALBERO.Base
{
    /// <summary>
    /// Провайдер для списка объектов и способ сохранения текущего объекта.
    /// </summary>
    /// <typeparam name="T">Тип провайдера значений.</typeparam>
    public interface IObjectProvider<T> where T : class
    {
        /// <summary>
        /// Gets or sets value.
        /// </summary>
        T Value { get; set; }

        /// <summary>
        /// Gets values for choose from this list.
        /// </summary>
        IList<T> Values { get; }
    }
}
