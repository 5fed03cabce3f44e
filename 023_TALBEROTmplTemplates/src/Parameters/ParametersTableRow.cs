namespace TALBERO.Tmpl.Templates.Parameters
{
    using System.ComponentModel;
    using TALBERO.Base;

    /// <summary>
    /// Строка таблицы параметров замера
    /// </summary>
    public class ParametersTableRow : INotifyPropertyChanged, IName
    {
        /// <summary>
        /// One field backs both Name and Mnemonic, so the two properties always hold the same
        /// value.
        /// </summary>
        private string name;

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        public ParametersTableRow()
        {
        }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        public ParametersTableRow(ParametersTableRow row)
        {
            // Можно скопировать только при наличии значения в мнемоническом знаке
            if (row != null && !string.IsNullOrEmpty(row.Name))
            {
                // The copy leaves Name empty even when the source has one, so a copied row has no
                // mnemonic until it is set. A null row or one with an empty name yields an empty
                // row.
                ParameterName = row.ParameterName;
                Mnemonic = row.Mnemonic;
                Units = row.Units;
                Description = row.Description;
            }
        }

        /// <summary>
        /// Имя строки, оно же мнемоника строки
        /// </summary>
        public string Name 
        { 
            get
            {
                return name;
            }

            set
            {
                // Either setter raises both Name and Mnemonic, since they share one value and
                // bindings to either must refresh.
                if (value != name)
                {
                    name = value;
                    RaisePropertyChanged("Name");
                    RaisePropertyChanged("Mnemonic");
                }
            }
        }

        /// <summary>
        /// Описание параметра
        /// </summary>
        public string ParameterName { get; set; }

        /// <summary>
        /// Мнемоника строки
        /// </summary>
        public string Mnemonic 
        { 
            get
            {
                return name;
            }
            
            set
            {
                // This mirrors the Name setter; an unchanged value raises nothing.
                if (value != name)
                {
                    name = value;
                    RaisePropertyChanged("Name");
                    RaisePropertyChanged("Mnemonic");
                }
            }
        }

        /// <summary>
        /// Единицы измерения параметра
        /// </summary>
        public string Units { get; set; }

        /// <summary>
        /// Описание параметра
        /// </summary>
        public string Description { get; set; }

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
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
