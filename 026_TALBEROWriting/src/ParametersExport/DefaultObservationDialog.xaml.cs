/*
 * Modal dialog that lists the given well logs so one can be picked as the default observation. A
 * double-click on a row closes it with a true result, but only when a WellLog is selected.
 */
using System.Collections.Generic;
using System.Windows.Input;
using TALBERO.Data;

namespace TALBERO.Writing.ParametersExport
{
    public partial class DefaultObservationDialog
    {
        public DefaultObservationDialog(IList<WellLog> viewModel)
        {
            InitializeComponent();

            Observations.ItemsSource = viewModel;
        }

        public WellLog SelectedObservation
        {
            get
            {
                // This is null when nothing is selected or the selected item is not a WellLog.
                var selected = Observations.SelectedItem as WellLog;
                return selected;
            }
        }

        private void Observations_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (SelectedObservation != null)
            {
                DialogResult = true;
                Close();
            }
        }
    }
}
