/*
 * Code-behind for the loading-completed page view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace TALBERO.Reading
{
    /// <summary>
    /// Interaction logic for LoadingDataCompletedPageView.xaml
    /// </summary>
    public partial class LoadingDataCompletedPageView : UserControl
    {
        public LoadingDataCompletedPageView()
        {
            InitializeComponent();
        }
    }
}
