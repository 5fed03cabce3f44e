/*
 * Code-behind that only loads the view's XAML markup through InitializeComponent when constructed.
 */
using System.Windows.Controls;

namespace TALBERO.Files.DLIS.Import
{
    /// <summary>
    /// Interaction logic for DlisSelectCanalPageView.xaml
    /// </summary>
    public partial class DlisSelectCanalPageView : UserControl
    {
        public DlisSelectCanalPageView()
        {
            InitializeComponent();
        }
    }
}
