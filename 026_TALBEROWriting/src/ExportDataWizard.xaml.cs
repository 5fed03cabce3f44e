/*
 * Code-behind for the export wizard window, which takes its model as its DataContext. Each Next
 * click validates the current input, advances the model one page, and closes the window with a
 * true result once the model has no page left.
 */
using System.Windows;
using System.Windows.Controls;

namespace TALBERO.Writing
{
    public partial class ExportDataWizard
    {
        public ExportDataWizard(ExportDataWizardModel model)
        {
            InitializeComponent();

            DataContext = model;
        }

        private void OnNextClick(object sender, RoutedEventArgs e)
        {
            if (ValidateDataError())
            {
                var wizardModel = DataContext as ExportDataWizardModel;
                if (wizardModel != null)
                {
                    wizardModel.NextCommand.Execute();
                    // A null page after NextCommand means OnNext went past the last page.
                    if (wizardModel.CurrentPage == null)
                    {
                        DialogResult = true;
                        Close();
                    }
                }
            }
        }
    }
}
