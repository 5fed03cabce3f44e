using System.Collections.Generic;

namespace TALBERO.Reading
{
    /// <summary>
    /// Элемент дерева
    /// выбора таблиц данных
    /// </summary>
    public class FileElementViewModel : Base.NotificationObject
    {
        private bool isSelected;
        /// <summary>
        /// Child elements of the tree; the list is fixed per instance, and items are added to it
        /// directly.
        /// </summary>
        readonly List<FileElementViewModel> items = new List<FileElementViewModel>();

        /// <summary>
        /// Устанавливает дополнительные свойства
        /// для Xaml-приложения
        /// </summary>
        public FileElementViewModel(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }

		public IList<FileElementViewModel> Items
        {
            get
            {
                return this.items;
            }
        }

        /// <summary>
        /// Описывает, выбрал ли данный объект
        /// пользователь в ходе процесса загрузки данных
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                // Raises a change only on a real change, so bindings in the tree do not loop on
                // repeated setting.
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }
    }
}
