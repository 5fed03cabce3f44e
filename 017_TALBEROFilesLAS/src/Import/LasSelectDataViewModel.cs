/*
 * Builds the view model for the data-selection step of a LAS import. The constructor turns the
 * file's Parameter and Well sections into two read-only-kind tables, each with mnemonic, value,
 * units and description columns. Both sections share one parameter-list view model built from the
 * file's parameter section. Version parameters and the other-information block are read live from
 * the model on each access.
 */
namespace TALBERO.Files.LAS.Import
{
    using TALBERO.Reading;
    using TALBERO.Reading.ParametersLoad;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Класс представления модели данных LasFile.
    /// </summary>
    public class LasSelectDataViewModel : SelectUserDataViewModel
    {
        /// <summary>
        /// Конструктор для создания класса представления модели данных LasFile.
        /// </summary>
        /// <param name="dataFile">Объект модели данных LasFile.</param>
        public LasSelectDataViewModel(DataFile dataFile) 
            : base(dataFile)
        {
            // The cast assumes the DataFile is a LasFile; any other type yields null, and the next
            // line throws.
            var lasFile = dataFile as LasFile;

            // One parameter view model is created here and shared by both the Parameters and
            // WellParameters elements.
            var paramsViewModel = new ParamsViewModel(lasFile.ParametersSection, LasIdentifierResource.Extensions);
            paramsViewModel.SourceColumnHeader = LasResource.Section;
            Parameters = new ElementViewModel(LasResource.Parameters, paramsViewModel);

            // Установка таблицы параметров
            var parameters = new TableViewModel(Parameters.Name, LasIdentifierResource.Parameters);
            parameters.Columns.Add(LasResource.Mnemonic, LasIdentifierResource.Mnemonic, ColumnKind.Text);
            parameters.Columns.Add(LasResource.Value, LasIdentifierResource.Value, ColumnKind.Numeric);
            parameters.Columns.Add(LasResource.Units, LasIdentifierResource.Units, ColumnKind.Units);
            parameters.Columns.Add(LasResource.Description, LasIdentifierResource.Description, ColumnKind.Description);
            // Setting IsKindChanging to false stops the column kinds fixed above from being
            // changed.
            parameters.Columns.IsKindChanging = false;

            // Добавление строк в таблицу параметров
            IList<LasParameter> parametersItem = lasFile.GetParameters(LasSection.Parameter);

            // Rows keep the file's section order; each one carries the raw data string, units and
            // description of one ~P entry.
            foreach (LasParameter parameter in parametersItem)
            {
                parameters.AddRow(parameter.Mnemonics, parameter.Data, parameter.Units, parameter.Description);
            }

            Parameters.InfoTable = parameters;



            // The well section reuses the column layout of the parameters table but is filled from
            // the Well section.
            WellParameters = new ElementViewModel(LasResource.WellParameters, paramsViewModel);

            // Установка таблицы параметров cкважины
            var wellParameters = new TableViewModel(WellParameters.Name, LasIdentifierResource.WellParameters);
            wellParameters.Columns.Add(LasResource.Mnemonic, LasIdentifierResource.Mnemonic, ColumnKind.Text);
            wellParameters.Columns.Add(LasResource.Value, LasIdentifierResource.Value, ColumnKind.Numeric);
            wellParameters.Columns.Add(LasResource.Units, LasIdentifierResource.Units, ColumnKind.Units);
            wellParameters.Columns.Add(LasResource.Description, LasIdentifierResource.Description, ColumnKind.Description);
            wellParameters.Columns.IsKindChanging = false;

            // Добавление строк в таблицу параметров cкважины
            parametersItem = lasFile.GetParameters(LasSection.Well);

            foreach (LasParameter parameter in parametersItem)
            {
                wellParameters.AddRow(parameter.Mnemonics, parameter.Data, parameter.Units, parameter.Description);
            }

            WellParameters.InfoTable = wellParameters;
        }

        /// <summary>
        /// Раздел параметров.
        /// </summary>
        public ElementViewModel Parameters { get; private set; }

        /// <summary>
        /// Раздел параметров cкважины.
        /// </summary>
        public ElementViewModel WellParameters { get; private set; }

        /// <summary>
        /// Раздел параметров версии.
        /// </summary>
        public IEnumerable VersionParameters 
        {
            // This is recomputed on every read and casts Model the same way as the constructor.
            get { return (Model as LasFile).GetParameters(LasSection.Version); }
        }

        /// <summary>
        /// Раздел прочей информации.
        /// </summary>
        public IEnumerable OtherInformation
        {
            get { return (Model as LasFile).OtherInformation; }
        }

        /// <summary>
        /// Описание загружаемых данных.
        /// </summary>
        public override string Title
        {
            get
            {
                // The title text is composed as "step 2 of 2" in the localized words, followed by
                // a line break and the loading caption.
                return LasResource.step + " 2 " + LasResource.stepFrom + " 2" + '\n' + LasResource.LoadingInformation;
            }
        }
    }
}
