using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TALBERO.WPF.ViewModels;
using TALBERO.WPF.Views;
using TALBERO.Data;

namespace TALBERO.Data.View
{
    /// <summary>
    /// Okno dialoga redaktirovaniya parametrov
    /// </summary>
    public partial class ObservationParametersDialog : Dialog
    {
        /// <summary>
        /// Edits go to this view model; the target is updated only after the dialog is confirmed.
        /// </summary>
        ObservationParametersViewModel model;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="target">celevoj ob"ekt</param>
        public ObservationParametersDialog(WellLog target)
        {
            InitializeComponent();
            model = new ObservationParametersViewModel(target);
            DataContext = model;
        }

        /// <summary>
        /// Dannye
        /// </summary>
        public ObservationParametersViewModel Model
        {
            get { return model; }
        }

        /// <summary>
        /// Pol'zovatel' nazhal knopku dobavleniya
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            var defName = TALBERO.Data.Resources.Parameter;
            // Adds a suffix as needed so the new name does not clash with existing parameters.
            defName = model.Parameters.GenerateUniqueName(defName, "");
            var p1 = new Parameter<object>(defName, "");
            model.Parameters.Add(p1);
            // Selecting the new row also enables the delete button through SelectionChanged.
            dataParameters.SelectedItem = p1;
        }

        /// <summary>
        /// Pol'zovatel' nazhal knopku udaleniya
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDelete_Click(object sender, RoutedEventArgs e)
        {
            var sel = dataParameters.SelectedItem as Parameter<object>;
            if (sel != null)
            {
                model.Parameters.Remove(sel);
            }
        }

        /// <summary>
        /// Izmenilos' vydelenie stroki
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataParameters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var sel = dataParameters.SelectedItem as Parameter<object>;
            // Delete is enabled only while a parameter row is selected.
            buttonDelete.IsEnabled = !(sel == null);
        }

        /// <summary>
        /// The grid's pending edit is committed before the result is read
        /// </summary>
        protected override bool ValidateData()
        {
            return dataParameters.CommitEdit(DataGridEditingUnit.Row, true);
        }

        public static bool EditObservationParameters(WellLog data)
        {
            var ObservParamDlg = new TALBERO.Data.View.ObservationParametersDialog(data);
            ObservParamDlg.Title = ObservParamDlg.Title + " " + data.Name;
            // ShowDialog returns a nullable bool; reading Value assumes the dialog always sets a
            // result.
            var ret = ObservParamDlg.ShowDialog().Value;
            if (ret == true)
            {
                // Changes are copied back only on confirmation, so cancelling leaves the log
                // unchanged.
                ObservParamDlg.Model.CopyToTarget();
            }
            return ret;
        }
    }
}
