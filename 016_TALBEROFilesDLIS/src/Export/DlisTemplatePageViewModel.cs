/*
 * Export page view model that stores and restores which parameters are chosen in a DLIS parameter
 * template. Saving replaces the template's tables with a single PARAMETER table holding one row
 * for each checked parameter. Applying clears every parameter's selection, then re-checks those
 * whose name appears in a row of a table named PARAMETER. Repeated parameters are stored once per
 * name and without units or description.
 */
using System;
using TALBERO.Files.DLIS.Core;
using TALBERO.Tmpl.Templates;
using TALBERO.Tmpl.Templates.Parameters;
using TALBERO.Writing;
using TALBERO.Writing.ParametersExport;

namespace TALBERO.Files.DLIS.Export
{
    public class DlisTemplatePageViewModel : TemplatePageViewModel
    {
        #region Constructors

        public DlisTemplatePageViewModel(ExportProcess process)
            : base(process, IdentifierResource.Extensions)
        {
        }

        #endregion

        #region Методы
        
        /// <summary> Событие сохранения шаблона в БД </summary>
        protected override void OnTemplateSaved(object sender, EventArgs e)
        {
            TemplateSelectionViewModel viewModel = sender as TemplateSelectionViewModel;
            if (viewModel == null || viewModel.SelectedTemplate == null) return;
            ParametersTemplate template = viewModel.SelectedTemplate;

            // Clearing first means saving drops any tables the template held before; the file
            // format is also reset to the DLIS extension.
            template.ParametersTables.Clear();
            template.FileFormat = IdentifierResource.Extensions;
            ParametersTable table = new ParametersTable
                                        {
                                            Name = DlisIdentifierResource.PARAMETER,
                                            IdColumn = DLISResources.Parameter,
                                            ValueColumn = DLISResources.Value,
                                            UnitsColumn = DLISResources.Units,
                                            DescriptionColumn = DLISResources.LongName
                                        };
            template.ParametersTables.Add(table);

            foreach (ParameterViewModel parameter in Parameters)
            {
                if (parameter.IsChecked)
                {
                    ParametersTableRow row = new ParametersTableRow
                                                 {
                                                     Mnemonic = parameter.Mnemonic,
                                                     ParameterName = parameter.Name,
                                                 };
                    // Non-repeated parameters always get their own row. A repeated one is added
                    // only if no row with its name exists yet, so three checked repeated entries
                    // named X produce one row.
                    if (!parameter.IsRepeated)
                    {
                        row.Units = parameter.Units;
                        row.Description = parameter.Description;
                        table.Rows.Add(row);
                    }
                    else
                    {
                        bool b = false;
                        foreach (ParametersTableRow rw in table.Rows)
                        {
                            if (rw.ParameterName == row.ParameterName)
                            {
                                b = true;
                                break;
                            }
                        }
                        if (!b)
                            table.Rows.Add(row);
                    }
                }
            }
        }

        /// <summary> Событие применения выбранного шаблона для окна. </summary>
        protected override void OnTemplateApplied(object sender, EventArgs e)
        {
            base.OnTemplateApplied(sender, e);

            // Every parameter is reset before the lookup, so any parameter with no matching row
            // ends up unchecked with an empty mnemonic and table.
            foreach (ParameterViewModel parameter in Parameters)
            {
                parameter.Mnemonic = "";
                parameter.IsChecked = false;
                parameter.Table = "";
                var mnemonic = "";
                var table = "";

                // Repeated parameters are matched only for the default observation; their other
                // observations stay unchecked.
                if (!parameter.IsRepeated || (parameter.Observation == DefaultObservation))
                {
                    if (SelectedTemplate != null)
                    {
                        foreach (ParametersTable t in SelectedTemplate.ParametersTables)
                        {
                            foreach (ParametersTableRow row in t.Rows)
                            {
                                if (row.ParameterName == parameter.Name)
                                {
                                    table = t.Name;
                                    mnemonic = row.Mnemonic;
                                    // This break leaves only the inner loop, so a matching row in
                                    // a later table overwrites table and mnemonic, and the last
                                    // matching table wins.
                                    break;
                                }
                            }
                        }
                    }

                    // Checks the parameter only if the winning match came from the PARAMETER table
                    // and has a non-empty mnemonic; a later match in another table cancels an
                    // earlier PARAMETER match.
                    if ((!String.IsNullOrEmpty(mnemonic)) && (table == DlisIdentifierResource.PARAMETER))
                    {
                        parameter.Table = table;
                        parameter.Mnemonic = mnemonic;
                        parameter.IsChecked = true;
                    }
                }
            }
        }
        #endregion
    }
}
