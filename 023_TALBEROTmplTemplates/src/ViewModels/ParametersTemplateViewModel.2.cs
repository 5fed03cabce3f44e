namespace TALBERO.Tmpl.Templates.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using Microsoft.Practices.Prism.Commands;
    using TALBERO.Base;
    using TALBERO.Data.View;
    using TALBERO.Tmpl.Templates.Parameters;
    using TALBERO.WPF.ViewModels;

    /// <summary>
    /// Класс представления данных для шаблона параметров
    /// </summary>
    public class ParametersTemplateViewModel : ViewModel
    {
        private readonly ObservableCollection<Canal2DParameterViewModel> selectedCanals = new ObservableCollection<Canal2DParameterViewModel>();
        private bool isSelected;
        private bool isNameEditing;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ParametersTemplateViewModel(ParametersTemplate template)
        {
            Template = template;

            // Наполнение данных для просмотра и редактирования привязки кинально-мнемонических знаков
            // к типам каналов
            Canal2DParameters = new ObservableCollection<Canal2DParameterViewModel>();
            // One view model row is built per stored parameter, and it keeps a reference to the
            // template's parameter collection.
            foreach (Canal2DParameter canal2DParameter in template.Canal2DParameters)
            {
                // Each row view model stays alive in the list and keeps its handler.
                Canal2DParameterViewModel kindViewModel = new Canal2DParameterViewModel(canal2DParameter, template.Canal2DParameters);
                kindViewModel.PropertyChanged += OnCanalKindMnemonicsViewModelPropertyChanged;
                Canal2DParameters.Add(kindViewModel);
            }

            // Подписка на событие изменения канально-мнемонических знаков
            Canal2DParameters.CollectionChanged += OnCanal2DParametersCollectionChanged;

            // Создание команды для изменения типа выбранных каналов
            SetEqualsCanalKindCommand =
                new DelegateCommand<Canal2DParameterViewModel>(
                    OnSetEqualsCanalKind,
                    OnCanSetEqualsCanalKind);
            // Selection changes re-query the command, because whether it can run depends on how
            // many rows are selected.
            selectedCanals.CollectionChanged += OnSelectedCanalsChanged;

            // Преобразование таблиц параметров для просмотра в списке
            ParametersTablesItems = new ObservableCollection<ParametersTablesItemViewModel>();
            // Tables are flattened into one list with an item per row, and each item repeats its
            // table's name and column names.
            foreach (ParametersTable table in template.ParametersTables)
            {
                foreach (ParametersTableRow row in table.Rows)
                {
                    // Создание пункта таблицы для отображения в TreeView
                    ParametersTablesItemViewModel item = new ParametersTablesItemViewModel();
                    item.ParameterName = row.ParameterName;
                    item.Mnemonic = row.Mnemonic;
                    item.Units = row.Units;
                    item.Description = row.Description;

                    item.TableName = table.Name;
                    item.IdColumn = table.IdColumn;
                    item.ValueColumn = table.ValueColumn;
                    item.UnitsColumn = table.UnitsColumn;
                    item.DescriptionColumn = table.DescriptionColumn;

                    // Отображение пункта в списке
                    ParametersTablesItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Конструктор 
        /// </summary>
        public ParametersTemplateViewModel() :
            this(new ParametersTemplate(TemplateResource.New))
        {
        }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        public ParametersTemplateViewModel(ParametersTemplateViewModel sourceTemplateViewModel) :
            this(new ParametersTemplate(sourceTemplateViewModel.Template))
        {
        }

        /// <summary>
        /// Имя шаблона
        /// </summary>
        public string Name
        {
            get
            {
                return Template.Name;
            }

            set
            {
                // An empty or whitespace name is rejected with an exception rather than ignored,
                // so the binding can report the error.
                if (string.IsNullOrWhiteSpace(value))
                {
                    throw new ArgumentException(TemplateResource.EmptyName);
                }

                // The uniqueness check runs only when the name actually changes, so setting the
                // current name again does not find the template itself and throw.
                if (value != Name)
                {
                    // Names are checked against the shared set of templates in FormatTemplates,
                    // not only against this view model.
                    if (FormatTemplates.Templates.FindByName(value) != null)
                    {
                        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, TemplateResource.TemplateExists, value));
                    }

                    Template.Name = value;
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        /// <summary>
        /// Формат файлов данных
        /// </summary>
        public string FileFormat
        {
            get
            {
                return Template.FileFormat;
            }

            set
            {
                Template.FileFormat = value;
                RaisePropertyChanged(() => FileFormat);
            }
        }

        /// <summary>
        /// Данные о кинально-мнемонических знаках в виде, пригодном для просмотра
        /// и редактирования в табличном представлении
        /// для привязки к спискам выбора
        /// </summary>
        public ObservableCollection<Canal2DParameterViewModel> Canal2DParameters { get; private set; }

        /// <summary>
        /// Выбранные в списке кинально-мнемонические знаки
        /// </summary>
        public IList<Canal2DParameterViewModel> SelectedCanals { get { return selectedCanals; } }

        /// <summary>
        /// Данные о параметрах замеров в виде, пригодном для просмотра
        /// в списке
        /// </summary>
        public ObservableCollection<ParametersTablesItemViewModel> ParametersTablesItems { get; private set; }

        /// <summary>
        /// Шаблон параметров
        /// </summary>
        public ParametersTemplate Template { get; private set; }

        /// <summary>
        /// Признак того, что шаблон выбран пользователем
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                // The field is stored before anything is raised, so listeners see the new value.
                isSelected = value;

                // Сигнализировать о том, что выбираемый элемент изменен
                // Выбираемый элемент сигнализирует о своем состоянии, только когда он выбран
                if (isSelected)
                {
                    // IsSelectedChanged fires only on selection, never on deselection, while
                    // PropertyChanged fires in both cases.
                    if (IsSelectedChanged != null)
                    {
                        IsSelectedChanged(this, new PropertyChangedEventArgs("IsSelected"));
                    }
                }

                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Признак того, что происходит редактирование имени шаблона
        /// </summary>
        public bool IsNameEditing
        {
            get
            {
                return isNameEditing;
            }

            set
            {
                isNameEditing = value;
                RaisePropertyChanged("IsNameEditing");
            }
        }

        /// <summary>
        /// Команда устанавливает тип для выбранных строк канально-мнемонических знаков
        /// </summary>
        public DelegateCommand<Canal2DParameterViewModel> SetEqualsCanalKindCommand { get; private set; }

        #region SetEqualsCanalKindCommand
        /// <summary>
        /// Обработка команды установки типа для выбранных каналов
        /// </summary>
        /// <param name="canalViewModel">Опорный тип канала</param>
        private void OnSetEqualsCanalKind(Canal2DParameterViewModel canalViewModel)
        {
            if (canalViewModel != null)
            {
                // The selection is copied first, because changing a channel kind removes the row
                // and inserts it again, which may change the selected list during the loop.
                List<Canal2DParameterViewModel> canals = SelectedCanals.ToList();
                foreach (Canal2DParameterViewModel canal in canals)
                {
                    canal.SetCanalKind(canalViewModel.CanalKind.CanalKind);
                }
            }
        }

        /// <summary>
        /// Определение возможности установки типа каналов
        /// </summary>
        /// <param name="canalViewModel">Опорный тип канала</param>
        private bool OnCanSetEqualsCanalKind(Canal2DParameterViewModel canalViewModel)
        {
            // The command needs at least two selected rows, and the reference row must be one of
            // them, since it copies that row's kind to the others.
            return canalViewModel != null && SelectedCanals.Count > 1 && SelectedCanals.Contains(canalViewModel);
        }

        /// <summary>
        /// Событие сигнализирует об изменении состояния выбранного элемента
        /// </summary>
        public event PropertyChangedEventHandler IsSelectedChanged;

        /// <summary>
        /// Обработчик изменения в списке выбранных кинально-мнемонических знаков
        /// </summary>
        private void OnSelectedCanalsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SetEqualsCanalKindCommand.RaiseCanExecuteChanged();
        }
        #endregion
        #region Canal2DParameters
        /// <summary>
        /// Обработчик изменения свойства типа канального прибора в строке списка
        /// кинально-мнемонических знаков
        /// </summary>
        private void OnCanalKindMnemonicsViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Canal2DParameterViewModel canalViewModel = sender as Canal2DParameterViewModel;
            // Only a change of CanalKind moves the row; other property changes are ignored.
            if (e.PropertyName == PropertyExpression.GetName(() => canalViewModel.CanalKind))
            {
                // При изменении кинального прибора нужно разместить строку в списке в соотвествии
                // с правилом сортировки
                // Отключение сигнализации об изменении
                Canal2DParameters.CollectionChanged -= OnCanal2DParametersCollectionChanged;

                // Пересоздание элемента
                int index = Canal2DParameters.IndexOf(canalViewModel);
                // Removing the row and inserting it at the same index makes bound views
                // re-evaluate its position. The collection handler is detached meanwhile, because
                // otherwise Remove would delete the data from the template and Add would append it
                // again with a new name.
                Canal2DParameters.RemoveAt(index);
                Canal2DParameters.Insert(index, canalViewModel);

                // Подключение сигнализации об изменении
                Canal2DParameters.CollectionChanged += OnCanal2DParametersCollectionChanged;
            }
        }

        /// <summary>
        /// Обработчик изменения данных в списке канально-мнемонических знаков
        /// </summary>
        private void OnCanal2DParametersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // Rows added in the view also go into the template's data; the new row takes its
                // name and kind from the template's last parameter.
                case NotifyCollectionChangedAction.Add:
                    // Новые сроки были добавлены в конец просмотра
                    foreach (Canal2DParameterViewModel newRow in e.NewItems)
                    {
                        // Заполнение начальными данными
                        Canal2DParameter lastParameter = Template.Canal2DParameters.LastOrDefault();

                        // Последний параметр перед новой строкой
                        if (lastParameter != null)
                        {
                            // Название генерируется исходя из имени предыдущего параметра
                            newRow.Name = GenerateCanalKindMnemonicsName(lastParameter.Name);

                            // Установка типа канала по умолчанию
                            newRow.SetCanalKind(lastParameter.Canal2DKind);
                        }

                        // Добавление новой модели в исходную коллекцию
                        newRow.SourceContainer = this.Template.Canal2DParameters;
                        // Adding to the template happens after the name is generated, so the name
                        // search does not find the new row itself.
                        Template.Canal2DParameters.Add(newRow.Data);

                        // Подписка на событие изменения свойств
                        newRow.PropertyChanged += OnCanalKindMnemonicsViewModelPropertyChanged;
                    }

                    break;
                // Remove drops the data from the template; other actions such as Replace, Move and
                // Reset are not mirrored to the template.
                case NotifyCollectionChangedAction.Remove:
                    // Удаление строк из списка
                    foreach (Canal2DParameterViewModel oldRow in e.OldItems)
                    {
                        // Удаление из исходных данных
                        Template.Canal2DParameters.Remove(oldRow.Data);
                    }

                    break;
            }
        }

        /// <summary>
        /// Создание имени для нового канально-мнемонического знака, исходя из его отношений к предыдущему
        /// </summary>
        private string GenerateCanalKindMnemonicsName(string lastName)
        {
            // Определение номера в имени
            string stringNumber = "";
            // The trailing digits are collected from the end; for example "Ch09" yields "09",
            // which becomes 10, giving "Ch10".
            for (int i = lastName.Length - 1; i >= 0; --i)
            {
                if (lastName[i] < '0' || lastName[i] > '9')
                {
                    break;
                }

                stringNumber = lastName[i] + stringNumber;
            }

            string result = "";
            if (!string.IsNullOrEmpty(stringNumber))
            {
                int number;
                // If the digit run overflows int, TryParse fails and result stays empty; the empty
                // name is then looked up like any other.
                if (int.TryParse(stringNumber, out number))
                {
                    // Увеличение номера
                    number++;

                    // Формирование имени
                    string prevName = lastName.Substring(0, lastName.Length - stringNumber.Length);
                    result = prevName + number.ToString(CultureInfo.CurrentCulture);
                }
            }
            else
            {
                // A name with no trailing digits gets "1" appended; for example "GR" becomes
                // "GR1".
                result = lastName;
                result += "1";
            }

            // Проверка, существует ли такое имя
            if (Template.Canal2DParameters.FindByName(result) != null)
            {
                // When the generated name is taken, the search repeats from that name, counting up
                // until it finds a free one.
                return GenerateCanalKindMnemonicsName(result);
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Отписка от событий
        /// </summary>
        protected override void UnsubscribeEvents()
        {
            if (Canal2DParameters != null)
            {
                // Handlers are removed from every row, including rows added later by the
                // collection handler.
                for (int i = 0; i < Canal2DParameters.Count; i++)
                {
                    Canal2DParameters[i].PropertyChanged -= OnCanalKindMnemonicsViewModelPropertyChanged;
                }

                Canal2DParameters.CollectionChanged -= OnCanal2DParametersCollectionChanged;
            }

            if (selectedCanals != null)
            {
                selectedCanals.CollectionChanged -= OnSelectedCanalsChanged;
            }
        }

        /// <summary>
        /// Определения способа преобразования в строку
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
