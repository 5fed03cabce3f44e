namespace TALBERO.Tmpl.Templates.ViewModels
{
    /// <summary>
    /// Клас модели представления пункта списка таблиц параметров замера
    /// для TreeView
    /// </summary>
    public class ParametersTablesItemViewModel
    {
        /// <summary>
        /// Конструктор 
        /// </summary>
        public ParametersTablesItemViewModel()
        {
        }

        /// <summary>
        /// Описание параметра замера
        /// </summary>
        public string ParameterName { get; set; }

        /// <summary>
        /// Мнемоника параметра замера
        /// </summary>
        public string Mnemonic { get; set; }

        /// <summary>
        /// Единица измерения
        /// </summary>
        public string Units { get; set; }

        /// <summary>
        /// Описание мнемоники
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Имя таблицы параметров
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Имя колонки идентификатора
        /// </summary>
        public string IdColumn { get; set; }

        /// <summary>
        /// Имя колонки значения параметра
        /// </summary>
        public string ValueColumn { get; set; }

        /// <summary>
        /// Имя колонки единиц измерения
        /// </summary>
        public string UnitsColumn { get; set; }

        /// <summary>
        /// Имя колонки описания параметра
        /// </summary>
        public string DescriptionColumn { get; set; }
    }
}
