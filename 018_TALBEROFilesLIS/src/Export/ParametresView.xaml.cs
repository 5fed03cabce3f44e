/*
 * Code-behind for a data-grid view that exposes the grid's current selection and, on each
 * selection change, updates IsCanUnchecked on the LisExportTableViewModel held in DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace TALBERO.Files.LIS.Export
{
    public partial class ParametresView
    {
        public ParametresView()
        {
            InitializeComponent();

        }

        public System.Collections.IList SelectedItems
        {
            get { return dataGrid.SelectedItems; }
        }


        private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           
            var model = DataContext as LisExportTableViewModel;
            // One or more selected rows sets IsCanUnchecked to true; an empty or missing selection
            // sets it to false.
            if (SelectedItems != null && SelectedItems.Count > 0)
            {

                model.IsCanUnchecked = true;
                
            }
            else
            {
                model.IsCanUnchecked = false;
            }
         
        }

        private void StackPanel_Loaded(object sender, RoutedEventArgs e)
        {
            var sp = sender as StackPanel;
            // Gives the loaded panel the view's own DataContext, so its bindings resolve against
            // the same model as the grid.
            sp.DataContext = DataContext;
        }
    }
}
