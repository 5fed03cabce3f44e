using System.Windows.Controls;

namespace TALBERO.Files.DLIS.Import
{
    /// <summary>
    /// Interaction logic for DlisCanal2DParametersPageView.xaml
    /// </summary>
    public partial class DlisCanal2DParametersPageView : UserControl
    {
        public DlisCanal2DParametersPageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the view model's SelectedCanals equal to the grid's selected rows; the Type combo
        /// boxes' own selection changes bubble here too and are passed over.
        /// </summary>
        private void Canals_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != sender) return;
            DlisCanal2DParametersViewModel model = (DlisCanal2DParametersViewModel)DataContext;
            foreach (DlisLoadableCanal2DViewModel canal in e.RemovedItems) model.SelectedCanals.Remove(canal);
            foreach (DlisLoadableCanal2DViewModel canal in e.AddedItems) model.SelectedCanals.Add(canal);
        }
    }
}
