/*
 * Confirmation dialog for killing a task: OK sets DialogResult to true, which closes the modal
 * window and makes ShowDialog return true. ThreadProcessView also sets DialogResult when the task
 * ends while the dialog is open.
 */
using System.Windows;
using System.Windows.Controls;
using TALBERO.Base;

namespace TALBERO.Threading
{
    /// <summary>
    /// Interaction logic for AbortConfirmView.xaml
    /// </summary>
    public partial class AbortConfirmView : Window
    {
        #region LIFECYCLE

        public AbortConfirmView()
        {
            InitializeComponent();
        }

        #endregion

        #region INTERNALS

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        #endregion
    }
}
