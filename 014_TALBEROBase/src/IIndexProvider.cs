using System.Collections.Generic;

namespace TALBERO.Base
{
    /// <summary>
    /// Провайдер для списка объектов и способ сохранения текущего объекта.
    /// </summary>
    /// <typeparam name="T"> Любой тип обьекта </typeparam>
    public interface IIndexProvider<T>
    {
        /// <summary>
        /// Gets or sets Index of watch value. (Index of Values).
        /// </summary>
        int Index { get; set; }

        /// <summary>
        /// Gets all values for choose from this list.
        /// </summary>
        IList<T> Values { get; }
    }
}
