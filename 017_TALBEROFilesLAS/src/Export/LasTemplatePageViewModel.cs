using System.Collections.Generic;
using TALBERO.Files.LAS.Import;
using TALBERO.Tmpl.Templates;
using TALBERO.Tmpl.Templates.Parameters;
using TALBERO.Writing.ParametersExport;
using TALBERO.Writing;

namespace TALBERO.Files.LAS.Export
{
    /// <summary>
    /// Представляет модель представления страницы шаблонов программы экспорта
    /// файлов <see cref="LasFile"/> для последующей генерации записей таблицы в документе
    /// <see cref="ExportProcess"/>.
    /// </summary>
    public class LasTemplatePageViewModel : TemplatePageViewModel
    {
        #region constructor LasTemplatePageViewModel(ExportProcess)

        /// <summary>
        /// Создаёт новый экземпляр класса <see cref="LasTemplatePageViewModel"/>.
        /// </summary>
        /// <param name="process">
        /// Текущий процесс/задача экспорта в LAS файл.
        /// </param>
        public LasTemplatePageViewModel(ExportProcess process)
            : base(process, LasIdentifierResource.Extensions)
        {
        }

        #endregion

        #region protected override Initialize()

        /// <summary>
        /// Выполняет инициализацию модели представления.
        /// </summary>
        protected override void Initialize()
        {
            //выполнение действий базового класса.
            base.Initialize();
            
            //подписка для переопределения
            foreach (ParameterViewModel vm in this.Parameters)
            {
                // Only parameters present in Parameters once base.Initialize() has run are
                // subscribed. The three filtered lists below are rebuilt on every read and have no
                // backing field, so this event is their only source of change notifications.
                vm.CheckedChanged += OnCheckedChanged;
            }
        }

        #endregion

        #region свойства

        /// <summary>
        /// Возвращает список параметров, которые не выбраны.
        /// </summary>
        public IList<ParameterViewModel> UnselectedParameters
        {
            get
            {
                // A new list is built on every read. Adding to or removing from the returned list
                // does not change Parameters.
                IList<ParameterViewModel> list = new List<ParameterViewModel>();
                foreach (ParameterViewModel vm in this.Parameters)
                {
                    if (!vm.IsChecked)
                        list.Add(vm);
                }
                return list;
            }
        }

        /// <summary>
        /// Возвращает список параметров, которые выбраны и относятся к секции "Секция скважины".
        /// </summary>
        public IList<ParameterViewModel> SelectedParametersSectionWell
        {
            get
            {
                // A parameter is listed only if it is checked and its Table equals the well
                // section identifier exactly. Checked parameters assigned to any other table
                // appear in neither section list.
                IList<ParameterViewModel> list = new List<ParameterViewModel>();
                foreach (ParameterViewModel vm in this.Parameters)
                {
                    //список выбранных и только для определенной таблицы
                    if (vm.IsChecked && vm.Table == LasIdentifierResource.WellParameters)
                        list.Add(vm);
                }
                return list;
            }
        }

        /// <summary>
        /// Возвращает список параметров, которые выбраны и относятся к секции "Секция параметров".
        /// </summary>
        public IList<ParameterViewModel> SelectedParametersSectionParameters
        {
            get
            {
                IList<ParameterViewModel> list = new List<ParameterViewModel>();
                foreach (ParameterViewModel vm in this.Parameters)
                {
                    //список выбранных и только для определенной таблицы
                    if (vm.IsChecked && vm.Table == LasIdentifierResource.Parameters)
                        list.Add(vm);
                }
                return list;
            }
        }

        #endregion

        #region public void ClearSections()

        /// <summary>
        /// Очищает список выбранных параметров.
        /// </summary>
        public void ClearSections()
        {
            //очистка секция скважины
            foreach (ParameterViewModel vm in this.SelectedParametersSectionWell)
            {
                // The loop runs over a snapshot list, so unchecking here does not alter the
                // collection being enumerated, even though each change raises the list
                // notifications. Checked parameters whose Table is neither section keep their
                // state.
                vm.IsChecked = false;
            }

            //очистка секции параметров
            foreach (ParameterViewModel vm in this.SelectedParametersSectionParameters)
            {
                vm.IsChecked = false;
            }
        }

        #endregion

        #region protected overide void OnTemplateSaved(object, EventArgs)

        /// <summary>
        /// Обрабатывает событие, когда сохраняется выбранный пользователем
        /// шаблон.
        /// </summary>
        /// <param name="sender">
        /// Источник события.
        /// </param>
        /// <param name="e">
        /// Параметры события.
        /// </param>
        protected override void OnTemplateSaved(object sender, System.EventArgs e)
        {
            //преобразование к типу
            TemplateSelectionViewModel oViewModel = sender as TemplateSelectionViewModel;

            //экспортируем данные в шаблон
            if (oViewModel != null && oViewModel.SelectedTemplate != null)
            {
                //экспорт данных
                ParametersTemplate template = oViewModel.SelectedTemplate;

                //новый шаблон с пустым списком
                template.ParametersTables.Clear();
                // The selected template is rebuilt in place. Its old tables are dropped and
                // replaced by exactly two tables made from the current selection. If the sender is
                // not a TemplateSelectionViewModel, or has no SelectedTemplate, nothing is
                // changed.
                template.FileFormat = LasIdentifierResource.Extensions;

                //секция скважины
                ParametersTable oParametersTable = new ParametersTable();
                // Both section tables use the same four column names from LasResource. Only the
                // table name tells the well section from the parameters section.
                oParametersTable.Name = LasIdentifierResource.WellParameters;
                oParametersTable.IdColumn = LasResource.Mnemonic;
                oParametersTable.ValueColumn = LasResource.Value;
                oParametersTable.UnitsColumn = LasResource.Units;
                oParametersTable.DescriptionColumn = LasResource.Description;
                template.ParametersTables.Add(oParametersTable);

                //параметры
                foreach (ParameterViewModel vm in this.SelectedParametersSectionWell)
                {
                    //создаём строку в таблице шаблонов
                    ParametersTableRow row = new ParametersTableRow();
                    row.Mnemonic = vm.Mnemonic;
                    row.ParameterName = vm.Name;
                    // A non-repeated parameter always gets its own row with units and description.
                    // A repeated parameter is kept only if no row in this table already has the
                    // same ParameterName, and it carries no Units or Description. Example: three
                    // checked repeated parameters named X give one row.
                    if (!vm.IsRepeated)
                    {
                        row.Units = vm.Units;
                        row.Description = vm.Description;
                        oParametersTable.Rows.Add(row);
                    }
                    else
                    {
                        bool isExists = false;
                        // The name check looks at every row already in the table, non-repeated
                        // ones included. A repeated parameter is therefore dropped if a
                        // non-repeated parameter with the same name was added earlier.
                        foreach (ParametersTableRow exist in oParametersTable.Rows)
                        {
                            if (exist.ParameterName == row.ParameterName)
                            {
                                isExists = true;
                                break;
                            }
                        }
                        if (!isExists)
                            oParametersTable.Rows.Add(row);
                    }
                }

                //параметры
                {
                    // Duplicates are removed only within one table, so the same ParameterName can
                    // appear once in each section table.
                    ParametersTable parametersTable = new ParametersTable();
                    parametersTable.Name = LasIdentifierResource.Parameters;
                    parametersTable.IdColumn = LasResource.Mnemonic;
                    parametersTable.ValueColumn = LasResource.Value;
                    parametersTable.UnitsColumn = LasResource.Units;
                    parametersTable.DescriptionColumn = LasResource.Description;
                    template.ParametersTables.Add(parametersTable);

                    //параметры
                    foreach (ParameterViewModel vm in this.SelectedParametersSectionParameters)
                    {
                        //создаём строку в таблице шаблонов
                        ParametersTableRow row = new ParametersTableRow();
                        row.Mnemonic = vm.Mnemonic;
                        row.ParameterName = vm.Name;
                        if (!vm.IsRepeated)
                        {
                            row.Units = vm.Units;
                            row.Description = vm.Description;
                            parametersTable.Rows.Add(row);
                        }
                        else
                        {
                            bool isExists = false;
                            foreach (ParametersTableRow exist in parametersTable.Rows)
                            {
                                if (exist.ParameterName == row.ParameterName)
                                {
                                    isExists = true;
                                    break;
                                }
                            }
                            if (!isExists)
                                parametersTable.Rows.Add(row);
                        }
                    }
                }
            }
        }

        #endregion

        #region protected overid void OnTemplateApplied(object, EventArgs)

        /// <summary>
        /// Обрабатывает событие, когда выбранный пользователем шаблон
        /// применяется.
        /// </summary>
        /// <param name="sender">
        /// Источник события.
        /// </param>
        /// <param name="e">
        /// Параметры события.
        /// </param>
        protected override void OnTemplateApplied(object sender, System.EventArgs e)
        {
            //отмена параметров
            base.OnTemplateApplied(sender, e);

            //импортируем данные в интерфейс из применяемого шаблона
            foreach (ParameterViewModel vm in this.Parameters)
            {
                //очистка мнемоники
                vm.Mnemonic = "";
                // Every parameter is reset before the template is searched. Any parameter the
                // template does not name ends up unchecked with an empty mnemonic.
                vm.IsChecked = false;

                //ищем мнемонику в выбранном шаблоне
                string sMnemonic = "";
                // Repeated parameters are matched only when they belong to
                // base.DefaultObservation. All other repeated parameters stay reset.
                string sTable = "";
                //необходимо выполнять этот блок только для тех параметров, которые не используются как повторяющиеся
                //или если обработка выполняется для параметров выбранного установочного ранее исследования
                if (!vm.IsRepeated || vm.Observation == base.DefaultObservation)
                {
                    if (this.SelectedTemplate != null)
                    {
                        // The break below exits only the row loop, so later tables are still
                        // searched. When several tables contain the name, the last matching table
                        // decides sTable and sMnemonic.
                        foreach (ParametersTable table in SelectedTemplate.ParametersTables)
                        {
                            #region rows

                            foreach (ParametersTableRow row in table.Rows)
                            {
                                if (row.ParameterName == vm.Name)
                                {
                                    sTable = table.Name;
                                    sMnemonic = row.Mnemonic;
                                    break;
                                }
                            }

                            #endregion
                        }
                    }

                    //если мнемоника определена, сохраняем её в этом параметре
                    if (!string.IsNullOrEmpty(sMnemonic))
                    {
                        // A match is applied only if it comes from one of the two LAS section
                        // tables and has a non-empty mnemonic. Otherwise the parameter stays
                        // unchecked, even if an earlier table matched.
                        if (sTable == LasIdentifierResource.WellParameters || sTable == LasIdentifierResource.Parameters)
                        {
                            // Table is assigned before IsChecked, so anything reacting to the
                            // check change already sees which section the parameter belongs to.
                            vm.Table = sTable;
                            vm.Mnemonic = sMnemonic;
                            vm.IsChecked = true;
                        }
                    }
                }
            }
        }

        #endregion

        #region private OnCheckedChanged

        /// <summary>
        /// Вызывает PropertyChanged всех свойств.
        /// </summary>
        /// <param name="sender">
        /// Источник события.
        /// </param>
        /// <param name="e">
        /// Параметры события.
        /// </param>
        private void OnCheckedChanged(object sender, System.EventArgs e)
        {
            // These names must match the property names exactly. Renaming a property without
            // updating its string here silently stops its notifications.
            this.RaisePropertyChanged("UnselectedParameters");
            this.RaisePropertyChanged("SelectedParametersSectionWell");
            this.RaisePropertyChanged("SelectedParametersSectionParameters");
        }

        #endregion
    }
}
