/*
 * A mutable record of an extra parameter with name, value, units and description. Every property
 * has a public setter, so objects from either constructor stay editable.
 */
namespace TALBERO.RW
{
    /// <summary>
    /// Дополнительный параметр
    /// </summary>
    public class ParameterItem
    {
        #region Constuctors

        /// <summary>
        /// Leaves all four properties null for callers that fill them in one by one.
        /// </summary>
        public ParameterItem()
        {
            
        }

        public ParameterItem(string name, string value, string units, string description)
        {
            Name = name;
            Value = value;
            Units = units;
            Description = description;
        }

        #endregion


        #region Properties

        /// <summary>
        ///  Название
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Значение
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Единица измерения
        /// </summary>
        public string Units { get; set; }

        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; set; }

        #endregion
    }
}
