using System;
using TALBERO.Base;
using System.ComponentModel;
using System.Xml.Serialization;
using TALBERO.WPF.PropertyGrid;

namespace TALBERO.Data
{
    /// <summary>
    /// Параметр
    /// </summary>
    /// <typeparam name="TValue">Тип параметра</typeparam>
    [Name(typeof(Resources), "Parameter")]
    public class Parameter<TValue> : IParameter<TValue>, IName, INotifyPropertyChanged
    {
        private TValue value;
        private string name = string.Empty;
        private string units = string.Empty;
        private string description = string.Empty;

        /// <summary>
        /// Создает пустой параметр. Требуется для сериализации
        /// </summary>
        public Parameter()
        { }

        /// <summary>
        /// Создает новый экземпляр класса
        /// </summary>
        /// <param name="name">Имя</param>
        public Parameter(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Создает новый экземпляр класса
        /// </summary>
        /// <param name="name">Имя</param>
        /// <param name="value">Значение</param>
        public Parameter(string name, TValue value)
            : this(name)
        {
            this.value = value;
        }

        /// <summary>
        /// Создает копию параметра
        /// </summary>
        /// <param name="source">Копируемый параметр</param>
        public Parameter(Parameter<TValue> source)
            : this(source.Name, source.Value)
        {
            units = source.Units;
            description = source.Description;
        }

        /// <summary>
        /// Имя
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // An empty or null name is rejected before anything changes.
                if (string.IsNullOrEmpty(value))
                {
                    string errMsg = Resources.EmptyParameterNameError;
                    throw new System.ArgumentException(errMsg);
                }

                if (name != value)
                {
                    string old = name;
                    name = value;
                    try
                    {
                        // If a listener throws, for example over a duplicate name in the owning
                        // list, the old name is restored and the exception is rethrown.
                        NotificationObject.RaisePropertyChanged(this, PropertyChanged, () => Name);
                    }
                    catch (Exception ex)
                    {
                        Name = old;
                        throw ex;
                    }
                }
            }
        }


        /// <summary>
        /// Единицы измерения
        /// </summary>
        public string Units
        {
            get
            {
                return units;
            }

            set
            {
                if (units != value)
                {
                    units = value;
                    NotificationObject.RaisePropertyChanged(this, PropertyChanged, () => Units);
                }
            }
        }


        /// <summary>
        /// Описание
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                if (description != value)
                {
                    description = value;
                    NotificationObject.RaisePropertyChanged(this, PropertyChanged, () => Description);
                }
            }
        }


        /// <summary>
        /// Значение
        /// </summary>
        public TValue Value
        {
            get
            {
                return this.value;
            }
            set
            {
                // object.Equals handles null on either side, so setting null over null raises no
                // notification.
                if (!object.Equals(this.value, value))
                {
                    this.value = value;
                    NotificationObject.RaisePropertyChanged(this, PropertyChanged, () => Value);
                }
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Событие при изменении свойства
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }

    /// <summary>
    /// Текстовый параметр
    /// </summary>
    public class TextParameter : Parameter<string>
    {
        /// <summary>
        /// Создает новый экземпляр класса
        /// </summary>
        public TextParameter()
        {
            // The parameterless constructor leaves Value as the empty string, not null; the other
            // constructors keep whatever is passed.
            Value = string.Empty;
        }

        /// <summary>
        /// Создает новый экземпляр класса
        /// </summary>
        /// <param name="name">Имя</param>
        public TextParameter(string name) : base(name) { }

        /// <summary>
        /// Создает новый экземпляр класса
        /// </summary>
        /// <param name="name">Имя</param>
        /// <param name="value">Текстовое значение</param>
        public TextParameter(string name, string value) : base(name, value) { }
    }

    /// <summary>
    /// Список параметров
    /// </summary>
    /// <typeparam name="TValue"></typeparam>
    public class ParameterList<TValue> : UniqueNameCollection<Parameter<TValue>>
    {
        /// <summary>
        /// Создает новый экземпляр класса
        /// </summary>
        public ParameterList() : base() { }
    }
}
