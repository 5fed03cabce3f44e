/*
 * Code-behind for a WPF page view that adds nothing beyond loading its paired XAML layout.
 */
using System.Windows.Controls;

namespace TALBERO.Files.LAS.Import
{
    /// <summary>
    /// Interaction logic for LasSelectCanalPageView.xaml
    /// </summary>
    public partial class LasSelectCanalPageView : UserControl
    {
        public LasSelectCanalPageView()
        {
            InitializeComponent();
        }
    }
}
