/*
 * Window that shows a task report; UIThreadProcessor fills its rich text box and shows it on its
 * own thread, and Close ends that thread's dispatcher through the Closed handler.
 */
using System.Windows;
using System.Windows.Controls;
using TALBERO.Base;

namespace TALBERO.Threading
{
    /// <summary>
    /// Interaction logic for ThreadReportView.xaml
    /// </summary>
    public partial class ThreadReportView : Window
    {
        #region LIFECYCLE

        public ThreadReportView()
        {
            InitializeComponent();
        }

        #endregion

        #region INTERNALS

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion
    }
}
