namespace TALBERO.Tmpl.Templates.Parameters
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using TALBERO.Base;

    /// <summary>
    /// Таблица параметров замера
    /// </summary>
    public class ParametersTable : INotifyPropertyChanged, IName
    {
        /// <summary>
        /// Rows are held in a UniqueNameCollection, so row names are meant to stay unique within
        /// one table; the public Rows property exposes it only as IList.
        /// </summary>
        private string name; // Имя таблицы
        private UniqueNameCollection<ParametersTableRow> rows = new UniqueNameCollection<ParametersTableRow>();

        /// <summary>
        /// Конструктор
        /// </summary>
        public ParametersTable()
        {
        }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        public ParametersTable(ParametersTable table)
        {
            // The copy takes every column name and then a fresh copy of each row, so editing the
            // copy leaves the source table's rows untouched.
            Name = table.Name;
            IdColumn = table.IdColumn;
            ValueColumn = table.ValueColumn;
            UnitsColumn = table.UnitsColumn;
            DescriptionColumn = table.DescriptionColumn;

            foreach (ParametersTableRow row in table.Rows)
            {
                // Each row goes through the row copy constructor, which copies the fields only
                // when the source row has a non-empty name.
                Rows.Add(new ParametersTableRow(row));
            }
        }

        /// <summary>
        /// Имя таблицы
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                // PropertyChanged is raised only on a real change, so assigning the same name
                // twice raises nothing.
                if (value != name)
                {
                    name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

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

        /// <summary>
        /// Ряды данных в таблицы
        /// </summary>
        public IList<ParametersTableRow> Rows
        { 
            // There is no setter, so the row list object stays the same for the table's whole life
            // and callers change it only through the list.
            get
            {
                return rows;
            }
        }

        #region IPropertyChanged

        /// <summary>
        /// Событие, сигнализирующее об изменении свойства
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Сигнализирует об изменении свойства
        /// </summary>
        /// <param name="name">Имя свойства</param>
        protected void RaisePropertyChanged(string name)
        {
            // The handler check keeps a table with no subscribers from throwing when its name
            // changes.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

    }
}
