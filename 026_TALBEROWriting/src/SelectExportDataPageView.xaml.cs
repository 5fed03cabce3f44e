/*
 * Code-behind for the data-selection page view; it only loads its markup.
 */
using System.Windows.Controls;

namespace TALBERO.Writing
{
    public partial class SelectExportDataPageView : UserControl
    {
        public SelectExportDataPageView()
        {
            InitializeComponent();
        }
    }
}
