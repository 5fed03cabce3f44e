/*
 * Code-behind for the Canal2D parameters page view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace TALBERO.Reading.Templates
{
    /// <summary>
    /// Interaction logic for Canal2dParametersPageView.xaml
    /// </summary>
    public partial class Canal2DParametersPageView : UserControl
    {
        public Canal2DParametersPageView()
        {
            InitializeComponent();
        }
    }
}
