using System.Collections.Generic;

namespace TALBERO.Base
{
    /// <summary>
    /// Провайдер для списка строк и способ сохранения текущей строки.
    /// </summary>
    public interface IStringProvider
    {
        /// <summary>
        /// Gets or sets value.
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// Gets values for choose from this list.
        /// </summary>
        IList<string> Values { get; }
    }

    /// <summary>
    /// Делегат, представляющий событие, возникающее, когда изменяется состояние
    /// IStringProvider'а к определенному значениею.
    /// </summary>
    /// <param name="NewValue">Новое значение Value.</param>
    public delegate void StringValueChanged(string NewValue);
}
