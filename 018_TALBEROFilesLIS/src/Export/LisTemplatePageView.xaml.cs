/*
 * Code-behind for a template page that moves parameters between a grid of unselected parameters
 * and a set of tabs, one tab per export table. Add assigns the selected parameters to the current
 * tab's table and checks them. Del unchecks the parameters selected inside the current tab. Clear
 * and each tab's X button pass the work to the page view model. After Add or Del the tab whose
 * table has the same name is selected again. The converter builds the tabs from the view model's
 * Tables list, in the same order, and adds one extra tab at the end.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using TALBERO.Writing.ParametersExport;
using TALBERO.Tmpl.Templates;
using System.Globalization;


namespace TALBERO.Files.LIS.Export
{
   
    public partial class LisTemplatePageView
    {
        public LisTemplatePageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The Add button is enabled only while at least one row is selected in the
        /// unselected-parameters grid.
        /// </summary>
        private void UnSelectedParameters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IList<ParameterViewModel> selectedItemsLasDialog = GetSelectedItemsParametresView(this.UnSelectedParameters);
            if (selectedItemsLasDialog.Count > 0)
            {
                this.Add.IsEnabled = true;
            }
            else
            {
                this.Add.IsEnabled = false;
            }
        }

        /// <summary>
        /// Expects the control's Content to be a DataGrid. Each selected item is cast with as, so
        /// the result has one entry per selected row.
        /// </summary>
        private static IList<ParameterViewModel> GetSelectedItemsParametresView(ContentControl parametresView)
        {
            var items = (parametresView.Content as DataGrid).SelectedItems;
            IList<ParameterViewModel> selectedItemsLasDialog = new List<ParameterViewModel>();
            foreach (var obj in items)
            {
                selectedItemsLasDialog.Add(obj as ParameterViewModel);
            }
            return selectedItemsLasDialog;
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            IList<ParameterViewModel> selectedItemsLasDialog = GetSelectedItemsParametresView(
                this.UnSelectedParameters);
            // Nothing happens when no tab is selected. The table name comes from the DataContext
            // of the selected tab.
            if (this.tab.SelectedItem != null)
            {
                string tableName = ((((this.tab.SelectedItem as TabItem).DataContext)) as LisExportTableViewModel).TableName;
                foreach (ParameterViewModel parametr in selectedItemsLasDialog)
                {
                    // Moving a parameter into a table means setting its Table to that tab's name
                    // and marking it checked.
                    parametr.Table = tableName;
                    parametr.IsChecked = true;
                }
                LisTemplatePageViewModel obj = this.DataContext as LisTemplatePageViewModel;
                // Position i in Tables matches tab index i because the converter creates the tabs
                // in Tables order. The match by name therefore brings the same table back into
                // view.
                for (int i = 0; i < obj.Tables.Count; i++)
                    if (obj.Tables[i].TableName == tableName)
                    {
                        this.tab.SelectedIndex = i;
                        break;
                    }
            }
        }

        private void Del_Click(object sender, RoutedEventArgs e)
        {
            if (this.tab.SelectedItem != null)
            {
                TabItem tabItem = this.tab.SelectedItem as TabItem;
                LisExportTableViewModel table = tabItem.DataContext as LisExportTableViewModel;
                string tableName = table.TableName;
      
                IList<ParameterViewModel> selectedItemsLasDialog = new List<ParameterViewModel>();
                // The selection is read from the tab's ParametresView content, not from the
                // unselected-parameters grid.
                foreach (var obj in (tabItem.Content as ParametresView).SelectedItems)
                {
                    selectedItemsLasDialog.Add(obj as ParameterViewModel);
                }
                foreach (ParameterViewModel parametr in selectedItemsLasDialog)
                {
                    // Removal only clears IsChecked and leaves the parameter's Table value
                    // unchanged.
                    parametr.IsChecked = false;
                }
                LisTemplatePageViewModel obj1 = this.DataContext as LisTemplatePageViewModel;
                for (int i = 0; i < obj1.Tables.Count; i++)
                    if (obj1.Tables[i].TableName == tableName)
                    {
                        this.tab.SelectedIndex = i;
                        break;
                    }
            }
        }
        /// <summary>
        /// Emptying all tables is left entirely to the view model's ClearTables.
        /// </summary>
        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            LisTemplatePageViewModel obj = this.DataContext as LisTemplatePageViewModel;
            obj.ClearTables();
        }

        private void X_Click(object sender, RoutedEventArgs e)
        {
            // Each tab's X button carries its own table view model in Tag, so the handler knows
            // which table DelTable should remove.
            Button obj = sender as Button;
            LisExportTableViewModel table = obj.Tag as LisExportTableViewModel;
            LisTemplatePageViewModel templ = this.DataContext as LisTemplatePageViewModel;
            templ.DelTable(table);
        }

        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            LisTemplatePageViewModel obj = this.DataContext as LisTemplatePageViewModel;
            DataGrid sed = sender as DataGrid;
            // Column 1 of each loaded grid takes its visibility from the view model's
            // ObservationsVisibility, so the grid needs at least two columns.
            sed.Columns[1].Visibility = obj.ObservationsVisibility;
        }
    }

    public class TableViewModelToTabItemsConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            IList<LisExportTableViewModel> tables = value as IList<LisExportTableViewModel>;
            IList<TabItem> items = new List<TabItem>();
            for (int i = 0; i < tables.Count; i++)
            {
                TabItem item = new TabItem();
                // The tab's DataContext is bound to the path Tables[i]. A DataContext binding
                // resolves against the inherited parent DataContext, so the tab follows whatever
                // entry sits at that index.
                item.SetBinding(TabItem.DataContextProperty, string.Format(CultureInfo.CurrentCulture, "Tables[{0}]", i));
                // The content view receives tables[i] directly, not through a binding.
                item.Content = new ParametresView() { DataContext = tables[i] };
                items.Add(item);
            }
            
                // A trailing tab with a new table named by the AddTable resource is always
                // appended. For example, two tables produce three tabs.
                TabItem item1 = new TabItem();
                LisExportTableViewModel addtable = new LisExportTableViewModel(LISResources.AddTable);
                item1.DataContext = addtable;
                items.Add(item1);
                return items;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One entry is returned per tab, read from each tab's DataContext, and that includes
            // the trailing add-table tab.
            IList<TabItem> tabs = value as IList<TabItem>;
            IList<LisExportTableViewModel> tables = new List<LisExportTableViewModel>();
            foreach (var obj in tabs)
            {
                tables.Add(obj.DataContext as LisExportTableViewModel);
            }
            return tables;
        }    

        #endregion
    }
}
