/*
 * Adds helpers to the WPF DataGrid: an attached SelectedItems list that mirrors the grid's
 * multi-selection, and extension methods that go to, edit, refresh, remove and focus rows. Setting
 * the attached list from null to a list hooks SelectionChanged. On each change in Extended mode,
 * the list is refilled from grid.SelectedItems without the new-item row. RemoveItem and
 * RemoveItems edit the IList ItemsSource directly. They call Refresh first to commit pending
 * edits, then rebuild the new-item row, then refocus a row through FocusItem, which uses GetCell.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TALBERO.WPF.Controls.DataGridExtension
{
    public static class DataGridAttachExt
    {
        /// <summary>
        /// SelectedItems绑定的依赖属性
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.RegisterAttached("SelectedItems", typeof(IList), typeof(DataGridAttachExt), new FrameworkPropertyMetadata(null)
        {
            PropertyChangedCallback = SelectedItemsChanged
        });

        /// <summary>
        /// 判断是否为新项占位符
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsNewItemPlaceholder(object value)
        {
            // The placeholder is recognised only by its ToString text, compared ordinally against
            // two forms. Null is never a placeholder, and any object whose ToString returns one of
            // these texts counts as one.
            return value != null && (string.Equals(@"{DataGrid.NewItemPlaceholder}", value.ToString(), StringComparison.Ordinal) || string.Equals(@"{NewItemPlaceholder}", value.ToString(), StringComparison.Ordinal));
        }

        /// <summary>
        /// 得到依赖属性集合
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static IList GetSelectedItems(DependencyObject obj)
        {
            return (IList)obj.GetValue(SelectedItemsProperty);
        }

        /// <summary>
        /// 设置依赖属性集合
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetSelectedItems(DependencyObject obj, IList value)
        {
            obj.SetValue(SelectedItemsProperty, value);
        }

        /// <summary>
        /// 依赖属性改变时挂接或移除选中更改事件
        /// </summary>
        /// <param name="s"></param>
        /// <param name="args"></param>
        private static void SelectedItemsChanged(DependencyObject s, DependencyPropertyChangedEventArgs args)
        {
            // Attaching the property to anything other than a DataGrid throws InvalidCastException
            // here.
            DataGrid grid = (DataGrid)s;
            IList oldValue = (IList)args.OldValue;
            IList newValue = (IList)args.NewValue;
            // The handler is hooked only when the value goes from null to a list, and unhooked
            // when it goes from a list to null. Swapping one list for another keeps the one
            // existing handler, which reads the current list on each change.
            if (oldValue == null && newValue != null)
            {
                grid.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(OnSelectionChanged));
            }
            if (oldValue != null && newValue == null)
            {
                // A new delegate removes the earlier one because delegates for the same static
                // method compare equal.
                grid.RemoveHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(OnSelectionChanged));
            }
        }

        /// <summary>
        /// 选中更改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void OnSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            DataGrid grid = (DataGrid)sender;
            // Only Extended mode syncs; in Single mode the bound list is left as it was.
            if (grid.SelectionMode == DataGridSelectionMode.Extended)
            {
                IList dp = GetSelectedItems(grid);
                if (dp != null)
                {
                    // The list is rebuilt rather than patched from the added and removed items, so
                    // it always equals SelectedItems. For example, with A and B selected, adding C
                    // yields [A, B, C].
                    dp.Clear();

                    IList items = grid.SelectedItems;
                    if (items != null)
                    {
                        foreach (var item in items)
                        {
                            if (!IsNewItemPlaceholder(item))
                            {
                                dp.Add(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// datagrid扩展方法
        /// </summary>
        /// <param name="dataGrid">datagrid</param>
        /// <param name="item">更改项</param>
        /// <param name="column">更改列</param>
        public static void EditCell(this DataGrid dataGrid, object item, DataGridColumn column)
        {
            // Scrolling first makes the row and cell exist. The current cell is then set, so that
            // BeginEdit, which edits the current cell, opens this one.
            dataGrid.ScrollIntoView(item, column);
            dataGrid.CurrentCell = new DataGridCellInfo(item, column);
            dataGrid.SelectedItem = item;
            dataGrid.BeginEdit();
        }

        /// <summary>
        /// 定位到某个项的某一列
        /// </summary>
        /// <param name="dataGrid">datagrid</param>
        /// <param name="item">定位项</param>
        /// <param name="column">定位列</param>
        public static void GoToCell(this DataGrid dataGrid, object item, DataGridColumn column)
        {
            dataGrid.ScrollIntoView(item, column);
            dataGrid.CurrentCell = new DataGridCellInfo(item, column);
            dataGrid.SelectedItem = item;
        }

        /// <summary>
        /// 刷新datagrid的项，避免增、删数据导致的单元格错位
        /// </summary>
        /// <param name="dataGrid">datagrid</param>
        public static void Refresh(this DataGrid dataGrid)
        {
            // 这个判空是必须要有的
            if (dataGrid.Items != null)
            {
                // 提交新增或修改
                IEditableCollectionView view = dataGrid.Items;
                // Items is an ItemCollection, which implements IEditableCollectionView. Pending
                // add and edit transactions are committed first because Items.Refresh throws while
                // one is open.
                if (view != null)
                {
                    if (view.IsAddingNew)
                    {
                        view.CommitNew();
                    }

                    if (view.IsEditingItem)
                    {
                        view.CommitEdit();
                    }
                }

                // 不去刷新项，则删除数据行会导致表格控件，有错位的显示的BUG
                dataGrid.Items.Refresh();
            }
        }

        /// <summary>
        /// 得到以Row、column指定的单元
        /// </summary>
        /// <param name="grid">datagrid</param>
        /// <param name="row">指定行</param>
        /// <param name="column">指定列</param>
        /// <returns></returns>
        public static DataGridCell GetCell(this DataGrid grid, DataGridRow row, int column)
        {
            // The cells presenter exists only for a realized row. If none is found, the row is
            // scrolled into view and looked up once more; if it is still missing, null is
            // returned.
            DataGridCellsPresenter presenter = row.GetVisualChild<DataGridCellsPresenter>();
            if (presenter == null)
            {
                grid.ScrollIntoView(row.Item, grid.Columns[column]);
                presenter = row.GetVisualChild<DataGridCellsPresenter>();
            }
            if (presenter == null)
            {
                return null;
            }
            DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
            return cell;
        }

        /// <summary>
        /// 删除指定项
        /// </summary>
        /// <param name="dataGrid">datagrid</param>
        /// <param name="item">item</param>
        public static void RemoveItem(this DataGrid dataGrid, object item)
        {
            // Only an IList ItemsSource can be edited. Otherwise, or when the item is not in it,
            // nothing happens.
            IList source = dataGrid.ItemsSource as IList;
            if (source == null)
            {
                return;
            }
            int index = source.IndexOf(item);
            if (index == -1)
            {
                return;
            }

            dataGrid.Refresh();

            // Read before removal, so it still holds the removed row's old position.
            int selectedIndex = dataGrid.SelectedIndex;
            source.RemoveAt(index);

            UpdateNewItemPlaceholder(dataGrid);

            // If the removed row was the selected one, focus moves to the row that slid into its
            // index. For example, removing selected C at index 2 from A..E focuses D, now at index
            // 2.
            if (selectedIndex == index && index < dataGrid.Items.Count)
            {
                dataGrid.FocusItem(selectedIndex);
            }
        }

        /// <summary>
        /// 重建新项占位符
        /// </summary>
        /// <param name="dataGrid"></param>
        public static void UpdateNewItemPlaceholder(DataGrid dataGrid)
        {
            // Turning CanUserAddRows off and on makes the grid rebuild its new-item row after the
            // source changed.
            if (dataGrid.CanUserAddRows)
            {
                dataGrid.CanUserAddRows = false;
                dataGrid.CanUserAddRows = true;
            }
        }

        /// <summary>
        /// 删除数据集
        /// </summary>
        /// <param name="dataGrid">datagrid</param>
        /// <param name="items">item集合</param>
        public static void RemoveItems(this DataGrid dataGrid, IList items)
        {
            IList source = dataGrid.ItemsSource as IList;
            if (source == null)
            {
                return;
            }

            dataGrid.Refresh();

            int selectedIndex = dataGrid.SelectedIndex;

            // Checked before removal, since the selected item is gone afterwards.
            bool fSelectedItemDeleted = items.Contains(dataGrid.SelectedItem);

            int n = items.Count;

            // Going from the end keeps the remaining indexes valid if items shrinks during
            // removal, as it can when items is the grid's own SelectedItems.
            for (int i = n - 1; i >= 0; i--)
            {
                source.Remove(items[i]);
            }

            UpdateNewItemPlaceholder(dataGrid);

            if (fSelectedItemDeleted && dataGrid.Items.Count > 0)
            {
                // An old index past the end falls back to the first row. With three rows and no
                // new-item row, deleting selected rows 1 and 2 turns index 2 into 0.
                if (selectedIndex >= dataGrid.Items.Count)
                {
                    selectedIndex = 0;
                }

                dataGrid.FocusItem(selectedIndex);
            }
        }

        /// <summary>
        /// 指定项获得焦点
        /// </summary>
        /// <param name="dataGrid">datagrid</param>
        /// <param name="selectedIndex">项的索引</param>
        public static void FocusItem(this DataGrid dataGrid, int selectedIndex)
        {
            // selectedIndex must be valid for Items, as both callers check. If the row container
            // exists after scrolling, the cell in column 0 takes keyboard focus; otherwise only
            // the selection changes.
            dataGrid.SelectedIndex = selectedIndex;
            dataGrid.ScrollIntoView(dataGrid.Items[selectedIndex]);
            DataGridRow row = dataGrid.ItemContainerGenerator.ContainerFromIndex(selectedIndex) as DataGridRow;
            if (row != null)
            {
                DataGridCell cell = dataGrid.GetCell(row, 0);
                if (cell != null)
                {
                    cell.Focus();
                }
            }
        }
    }
}
