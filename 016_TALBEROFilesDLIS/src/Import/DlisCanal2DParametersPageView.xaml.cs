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
        /// Keeps the view model's SelectedCanals equal to the grid's selected rows.
        /// </summary>
        private void Canals_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DlisCanal2DParametersViewModel model = (DlisCanal2DParametersViewModel)DataContext;
            foreach (DlisLoadableCanal2DViewModel canal in e.RemovedItems) model.SelectedCanals.Remove(canal);
            foreach (DlisLoadableCanal2DViewModel canal in e.AddedItems) model.SelectedCanals.Add(canal);
        }
    }
}
