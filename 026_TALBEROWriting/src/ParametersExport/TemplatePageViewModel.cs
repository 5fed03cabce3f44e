/*
 * Wizard page that lets the user pick well-log parameters to export and apply saved parameter
 * templates. Initialize builds one ParameterViewModel for every parameter of every exported
 * observation and flags names that occur more than once. TransferData turns the checked rows into
 * ExportParameter entries on the process. When a template is applied, the page collects the
 * observations that own repeated parameters named in the template. If there are any, it asks the
 * user through DefaultObservationDialog which one should be the default.
 */
using System;
using System.Collections.Generic;
using TALBERO.Data;
using TALBERO.Tmpl.Templates;
using TALBERO.Tmpl.Templates.Parameters;
using System.Windows;

namespace TALBERO.Writing.ParametersExport
{
    public class TemplatePageViewModel : ExportPageViewModel
    {
        private readonly IList<ParameterViewModel> parameters = new List<ParameterViewModel>();

        public TemplatePageViewModel(ExportProcess process, string format)
            : base(process)
        {
            TemplateSelection = new TemplateSelectionViewModel();
            TemplateSelection.FileFormat = format;
            TemplateSelection.TabSelectedIndex = TemplatesDialogTabIndex.SavedTemplates;

            // Both handlers are virtual, so subclasses can override how saving and applying a
            // template are handled.
            TemplateSelection.OnTemplateSaved += OnTemplateSaved;
            TemplateSelection.OnTemplateApplied += OnTemplateApplied;
        }


        protected internal override void Initialize()
        {
            // Observations are walked in list order, so a parameter's row index follows the order
            // of ExportedObservations and then each log's Parameters.
            for (int i = 0; i < ExportedObservations.Count; ++i)
            {
                var observation = ExportedObservations[i];
                foreach (var p in observation.Parameters)
                {
                    var parameterVM = new ParameterViewModel();

                    parameterVM.Name = p.Name.ToString();
                    parameterVM.Value = p.Value.ToString();
                    parameterVM.Units = p.Units;
                    parameterVM.Description = p.Description;
                    parameterVM.Observation = observation;

                    // Only the first earlier row with the same name is flagged before the loop
                    // breaks. For example, if logs A and B both have a TEMP parameter, A's row is
                    // flagged when B's row is compared and B's row is flagged too. A third TEMP
                    // row would flag itself and A's row again, while B's row is already flagged.
                    for (int j = 0; j < Parameters.Count; ++j)
                    {
                        if (parameters[j].Name == parameterVM.Name)
                        {
                            parameters[j].IsRepeated = true;
                            parameterVM.IsRepeated = true;
                            break;
                        }
                    }

                    Parameters.Add(parameterVM);
                }
            }
        }

        protected internal override void TransferData()
        {
            var exportedParameters = Process.ExportedParameters;
            foreach (var parameterVM in this.Parameters)
            {
                // Only checked rows are exported, named by Mnemonic rather than Name. Rows are
                // appended to the process list, which keeps any earlier entries.
                if (parameterVM.IsChecked)
                {
                    var exportParameter = new ExportParameter(parameterVM.Mnemonic, parameterVM.Value);
                    exportParameter.Units = parameterVM.Units;
                    exportParameter.Description = parameterVM.Description;
                    exportParameter.Table = parameterVM.Table; 
                    exportedParameters.Add(exportParameter);
                }
            }
        }

        public IList<ParameterViewModel> Parameters
        {
            get
            {
                return parameters;
            }
        }

        public IList<WellLog> ExportedObservations
        {
            get
            {
                // This reads through to the process, so the page always sees the current selection
                // of logs.
                return Process.ExportedObservations;
            }
        }

        public Visibility ObservationsVisibility
        {
            get
            {
                // The observation column is shown only when more than one log is exported, because
                // with a single log every parameter shares the same owner.
                if (ExportedObservations.Count > 1)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        public TemplateSelectionViewModel TemplateSelection { get; private set; }

        public ParametersTemplate SelectedTemplate
        {
            get
            {
                return TemplateSelection.SelectedTemplate;
            }

            set
            {                
                TemplateSelection.SelectedTemplate = value;                
            }
        }

        public WellLog DefaultObservation { get; set; }

        protected virtual void OnTemplateSaved(object sender, EventArgs e)
        {
        }

        private IList<WellLog> GetDefaultObservations()
        {
            var result = new List<WellLog>();
            if (SelectedTemplate != null)
            {
                foreach (var param in Parameters)
                {
                    // Each parameter is matched against every row of every table in the template.
                    // A break leaves only the rows loop for the current table.
                    foreach (var table in SelectedTemplate.ParametersTables)
                    {
                        foreach (var row in table.Rows)
                        {
                            if (row.ParameterName == param.Name)
                            {
                                // A parameter that is not repeated has only one possible owner, so
                                // it adds nothing to the choice.
                                if (!param.IsRepeated)
                                {
                                    break;
                                }

                                bool have = false;

                                // Logs are deduplicated by Name, so each owning observation
                                // appears in the result at most once.
                                foreach (var owner in result)
                                {
                                    if (owner.Name == param.Observation.Name)
                                    {
                                        have = true;
                                        break;
                                    }
                                }

                                if (have)
                                {
                                    break;
                                }

                                result.Add(param.Observation);
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        protected virtual void OnTemplateApplied(object sender, EventArgs e)
        {
            // With no exported observations there are no parameters to match, so the dialog is
            // never shown.
            if (ExportedObservations.Count > 0)
            {
                var observations = GetDefaultObservations();
                if (observations.Count > 0)
                {
                    var dlg = new DefaultObservationDialog(observations);
                    dlg.ShowDialog();
                    // DefaultObservation changes only when the dialog closes with true, and the
                    // double-click handler does that only with a selection.
                    if (dlg.DialogResult == true)
                    {
                        DefaultObservation = dlg.SelectedObservation;
                    }
                }
            }
        }
    }
}
