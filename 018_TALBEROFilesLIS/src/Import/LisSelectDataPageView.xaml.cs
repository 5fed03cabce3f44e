/*
 * Code-behind for the LIS data selection page; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace TALBERO.Files.LIS.Import
{
    /// <summary>
    /// Interaction logic for LisSelectDataPageView.xaml
    /// </summary>
    public partial class LisSelectDataPageView : UserControl
    {
        public LisSelectDataPageView()
        {
            this.InitializeComponent();
        }
    }
}
