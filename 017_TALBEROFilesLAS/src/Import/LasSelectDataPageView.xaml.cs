using System.Windows.Controls;

namespace TALBERO.Files.LAS.Import
{
    /// <summary>
    /// Interaction logic for LasSelectDataPageView.xaml
    /// </summary>
    public partial class LasSelectDataPageView : UserControl
    {
        /// <summary>
        /// Code-behind for the data selection page; it only loads the XAML.
        /// </summary>
        public LasSelectDataPageView()
        {
            InitializeComponent();
        }
    }
}
