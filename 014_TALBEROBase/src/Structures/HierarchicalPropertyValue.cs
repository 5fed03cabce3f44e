using System.Collections.ObjectModel;

namespace TALBERO.Base.Structures
{
    /// <summary>
	/// Иерархическая информация о значении до группируемого свойства объекта
    /// </summary>
	public class HierarchicalPropertyValue : NotificationObject
	{
		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="HierarchicalPropertyValue"/> с указанным именем свойства и значением
		/// </summary>
		/// <param name="property">Имя свойства (для иерархии более высоких уровней)</param>
		/// <param name="value">Значение свойства (для иерархии более высоких уровней)</param>
		public HierarchicalPropertyValue(object property, object value)
		{
			// Both setters raise PropertyChanged, so construction already notifies, with no
			// subscribers yet.
			Property = property;
            Value = value;
        }

		/// <summary>
		/// Имя свойства.
		/// </summary>
		public object Property
		{
			get { return property; }

			set
			{
				property = value;
				RaisePropertyChanged(() => Property);
			}
		}

		/// <summary>
		/// Значения свойства.
		/// </summary>
		public object Value
		{
            get { return propertyValue; }

			set
			{
				propertyValue = value;
				RaisePropertyChanged(() => Value);
			}
		}

		/// <summary>
		/// Возвращает дочерние элементы иерархии.
		/// </summary>
		public ObservableCollection<HierarchicalPropertyValue> Childs
		{
			// The child list is created once and has no setter, so bindings stay attached; callers
			// change its contents only.
			get
			{
				return childs;
			}
		}

	    private object property;
        private object propertyValue;
		private ObservableCollection<HierarchicalPropertyValue> childs = new ObservableCollection<HierarchicalPropertyValue>();
	}
}
