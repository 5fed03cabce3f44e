/*
 * Code-behind for the LAS export template page. The buttons move parameter rows between the
 * unselected grid and two section grids by changing flags on ParameterViewModel. Tab 0 is the well
 * section and any other tab is the parameters section. A loaded handler sets the visibility of one
 * grid column.
 */
using System.Windows;
using System.Windows.Controls;
using TALBERO.Writing.ParametersExport;
using System.Collections.Generic;

namespace TALBERO.Files.LAS.Export
{
    /// <summary>
    /// Interaction logic for LasTemplatePageView.xaml
    /// </summary>
    public partial class LasTemplatePageView : UserControl
    {
        public LasTemplatePageView()
        {
            InitializeComponent();
        }
        
        static IList<ParameterViewModel> GetSelectedItemsParametresView(ContentControl parametresView)
        {
            // Expects the control's content to be a DataGrid, and copies its selected rows into a
            // new list that the handlers then change.
            System.Collections.IList items = (parametresView.Content as DataGrid).SelectedItems;
            IList<ParameterViewModel> list = new List<ParameterViewModel>();
            foreach (var v in items)
                list.Add(v as ParameterViewModel);
            return list;
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            IList<ParameterViewModel> list = GetSelectedItemsParametresView(UnSelectedParameters);
            string table = LasIdentifierResource.Parameters;
            // Rows added while tab 0 is active get the well parameters table name; on any other
            // tab they get the generic parameters table.
            if (tab.SelectedIndex == 0)
                table = LasIdentifierResource.WellParameters;

            foreach (ParameterViewModel par in list)
            {
                par.Table = table;
                par.IsChecked = true;
            }
        }

        private void Del_Click(object sender, RoutedEventArgs e)
        {
            IList<ParameterViewModel> list;
            // Only the selection in the active tab's grid is read, so rows selected in the other
            // tab stay checked.
            if (tab.SelectedIndex == 0)
                list = GetSelectedItemsParametresView(SelectedParametersSectionWell);
            else
                list = GetSelectedItemsParametresView(SelectedParametersSectionParameters);

            foreach (ParameterViewModel par in list)
                par.IsChecked = false;

        }

        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            LasTemplatePageViewModel model = DataContext as LasTemplatePageViewModel;
            model.ClearSections();
        }

        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            LasTemplatePageViewModel model = DataContext as LasTemplatePageViewModel;
            DataGrid dataGrid = sender as DataGrid;
            // Column index 1 takes its visibility from the view model each time a grid loads.
            dataGrid.Columns[1].Visibility = model.ObservationsVisibility;
        }

    }
}
