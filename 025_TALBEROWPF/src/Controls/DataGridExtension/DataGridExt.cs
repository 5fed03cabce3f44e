using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.Generic;
using System;
using System.Windows.Media.Animation;
using System.Collections;

namespace TALBERO.WPF.Controls.DataGridExtension
{
    public class DataGridExt : DataGrid
    {
        /// <summary>
        /// 拖拽驱动模型成功事件
        /// </summary>
        public delegate void RowsDropEventHandler(object sender, RowsDropEventArgs e);

        /// <summary>
        /// 拖拽单个模型或多个模型触发的事件
        /// </summary>
        public event RowsDropEventHandler RowsDropEvent;

        /// <summary>
        /// 呈现拖拽效果
        /// </summary>
        private DataGridRow CurMouseRow;

        /// <summary>
        /// 判断拖拽的光标在拖拽的Row的上半部还是下半部
        /// </summary>
        private bool IsCursorBottomRow;

        /// <summary>
        /// 拖拽移动的模型
        /// </summary>
        private IList<object> MovedItems = new List<object>();

        /// <summary>
        /// 动态图标
        /// </summary>
        private Brush AnimatedBrush;

        /// <summary>
        /// 标识开始拖拽
        /// </summary>
        private bool IsDraging;

        /// <summary>
        /// 拖拽的行索引
        /// </summary>
        private int IndexDrag = -1;

        /// <summary>
        /// One animated brush is made here and shared by every row that shows the drop border.
        /// </summary>
        public DataGridExt()
        {
            PreviewMouseLeftButtonDown += DataGridPreviewMouseLeftDown;
            MouseMove += DataGridMouseMove;
            MouseLeftButtonUp += DataGridPreviewMouseLeftUp;
            KeyUp += DataGridKeyUp;
            LoadingRow += DataGridLoadingRow;
            SelectedCellsChanged += DataGridSelectedCellsChanged;
            AnimatedBrush = GetAnimatedBrush();
        }

        /// <summary>
        /// 鼠标当前拖拽的item索引
        /// </summary>
        /// <returns></returns>
        private int GetIndex()
        {
            // Finds the hovered row's item in ItemsSource by reference equality. Returns its
            // position, or -1 when no row is hovered or the item is not in the source.
            if (CurMouseRow == null)
            {
                return -1;
            }

            int count = 0;
            foreach (var item in ItemsSource)
            {
                if (item == CurMouseRow.Item)
                {
                    return count;
                }

                count++;
            }

            return -1;
        }

        /// <summary>
        /// 默认更改模型，实现拖拽的功能
        /// </summary>
        /// <param name="index">指定拖拽到的索引</param>
        private void DefaultChangeModel(int index)
        {
            IList dataGridItemsSource = ItemsSource as IList;
            IList<object> tempModels = new List<object>();
            foreach (var item in dataGridItemsSource)
            {
                tempModels.Add(item);
            }

            // 如果多选模式拖拽
            if (SelectionMode == DataGridSelectionMode.Extended)
            {
                // Rebuilds the list in three runs: unmoved items before index, then the moved
                // items in MovedItems order (reselected), then unmoved items from index on. From
                // [A, B, C, D], moving B to index 4 gives [A, C, D, B], and moving it to index 0
                // gives [B, A, C, D].
                dataGridItemsSource.Clear();

                this.SelectedItems.Clear();

                for (int i = 0; i < index; i++)
                {
                    if (!MovedItems.Contains(tempModels[i]))
                    {
                        dataGridItemsSource.Add(tempModels[i]);
                    }
                }

                for (int i = 0; i < MovedItems.Count; i++)
                {
                    dataGridItemsSource.Add(MovedItems[i]);

                    //  拖拽时连接选中的Item项与拖拽的项也被选中
                    this.SelectedItems.Add(MovedItems[i]);
                }

                for (int i = index; i < tempModels.Count; i++)
                {
                    if (!MovedItems.Contains(tempModels[i]))
                    {
                        dataGridItemsSource.Add(tempModels[i]);
                    }
                }

                MovedItems.Clear();
            }
            else
            {
                // 单选模式拖拽
                object obj = dataGridItemsSource[IndexDrag];
                // Removing the dragged row shifts later rows up, so a target after it is lowered
                // by one. From [A, B, C, D], dragging A from 0 to index 2 gives [B, A, C, D], and
                // an index equal to the old count appends.
                dataGridItemsSource.RemoveAt(IndexDrag);
                if (index == tempModels.Count)
                {
                    dataGridItemsSource.Add(obj);
                }
                else
                {
                    dataGridItemsSource.Insert(index > IndexDrag ? index - 1 : index, obj);
                }
            }
        }

        /// <summary>
        /// 取消拖拽
        /// </summary>
        private void CancelMove()
        {
            // Also clears the grid's selection, so the next press gathers from scratch.
            IsDraging = false;
            DefaultCursor();
            DefaultCurMouseRowBorder();
            MovedItems.Clear();
            // 取消移动将取消已选中的项，因为变化了
            this.SelectedItems.Clear();
            this.SelectedItem = null;
        }

        /// <summary>
        /// 添加动态图标效果
        /// </summary>
        /// <returns></returns>
        private Brush GetAnimatedBrush()
        {
            SolidColorBrush brush = new SolidColorBrush();

            // Fades between two blues over one second, reversing and repeating forever. The
            // animation runs on the brush itself, so every row using it pulses in step.
            ColorAnimation animation = new ColorAnimation();

            animation.From = Colors.DeepSkyBlue;
            animation.To = Colors.LightBlue;

            animation.Duration = new Duration(TimeSpan.FromSeconds(1.0));
            animation.RepeatBehavior = RepeatBehavior.Forever;
            animation.AutoReverse = true;
            brush.BeginAnimation(SolidColorBrush.ColorProperty, animation);
            return brush;
        }

        /// <summary>
        /// 更改鼠标成拖拽的行
        /// </summary>
        private void ChangeCursor()
        {
            // Runs on every mouse move during a drag. MovedItems is put into grid order, then a
            // read-only DataGrid of just those rows is laid out and turned into the cursor.
            SortingMovedItems();

            // 得到拖拽的行的DataGrid
            DataGrid dataGrid = new DataGrid()
            {
                ItemsSource = MovedItems,
                HeadersVisibility = DataGridHeadersVisibility.None,
                Opacity = 0.75,
            };

            // 获取DataGridCell.Width，和DataGridRow.Height
            double temp1 = this.ActualWidth;
            // Each row is taken as 19 high, so 3 moved rows give 57, and the image area is twice
            // both sizes.
            double temp2 = 19 * MovedItems.Count;

            // 去除滚动条，按DataGrid的宽度最为鼠标的显示，这样能保持多个拖拽的话，拖拽的行中宽度不相等变形的问题
            dataGrid.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            dataGrid.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;

            // 这两行代码是必须的，效果不变形
            dataGrid.BeginInit();
            dataGrid.EndInit();

            // 设置位置
            dataGrid.Margin = new Thickness(temp1, temp2, 0, 0);

            // 下面两行代码造成效果不变形的作用
            dataGrid.Measure(new Size(temp1 * 2, temp2 * 2));
            dataGrid.Arrange(new Rect(new Size(temp1 * 2, temp2 * 2)));
            dataGrid.UpdateLayout();

            dataGrid.IsReadOnly = true;

            this.Cursor = TALBERO.WPF.Converters.FrameworkElementToCursorConverter.FrameworkElementToCursor(dataGrid, temp1 * 2, temp2 * 2);
        }

        /// <summary>
        /// 默认光标
        /// </summary>
        private void DefaultCursor()
        {
            this.Cursor = null;
        }

        /// <summary>
        /// 默认当前鼠标的Row的Border
        /// </summary>
        private void DefaultCurMouseRowBorder()
        {
            if (CurMouseRow != null)
            {
                CurMouseRow.BorderThickness = new Thickness(0, 0, 0, 0);
                CurMouseRow.BorderBrush = Brushes.Black;
            }
        }

        /// <summary>
        /// 添加拖拽的Row
        /// </summary>
        /// <param name="newItem">数据模型，不是DataGridRow</param>
        private void AddMoveItems(object newItem)
        {
            if (!MovedItems.Contains(newItem))
            {
                MovedItems.Add(newItem);
            }
        }

        /// <summary>
        /// 排序多个拖拽的模型的布局
        /// </summary>
        private void SortingMovedItems()
        {
            // Replaces MovedItems with a new list in Items order and drops any gathered item no
            // longer in Items, so moved rows keep their relative order.
            IList<object> targetList = new List<object>();

            foreach (var item in Items)
            {
                if (MovedItems.Contains(item))
                {
                    targetList.Add(item);
                }
            }

            MovedItems = targetList;
        }

        #region 事件

        /// <summary>
        /// 当产生单元行时
        /// </summary>
        /// <param name="sender">DatagGrid</param>
        /// <param name="args"></param>
        private void DataGridLoadingRow(object sender, DataGridRowEventArgs args)
        {
            args.Row.MouseEnter += Row_MouseEnter;
            args.Row.MouseLeave += Row_MouseLeave;
            args.Row.MouseMove += Row_MouseMove;
        }

        //将MouseEnter引出来
        private void Row_MouseEnter(object sender, MouseEventArgs args)
        {
            CurMouseRow = sender as DataGridRow;
        }

        // 离开
        private void Row_MouseLeave(object sender, MouseEventArgs args)
        {
            DefaultCurMouseRowBorder();
            CurMouseRow = null;
        }

        // 在行上移动
        private void Row_MouseMove(object sender, MouseEventArgs args)
        {
            // A pointer in the lower half means a drop after this row. With a row 20 high, Y = 12
            // sets IsCursorBottomRow and Y = 8 clears it.
            Point point = args.GetPosition(CurMouseRow);
            double total = CurMouseRow.ActualHeight;
            IsCursorBottomRow = total / 2 < point.Y ? true : false;
        }

        private void DataGridPreviewMouseLeftDown(object sender, MouseButtonEventArgs e)
        {
            if (!AllowDrop)
            {
                return;
            }

            IList dataGridItemsSource = ItemsSource as IList;
            if (dataGridItemsSource == null || dataGridItemsSource.Count == 0)
            {
                return;
            }

            // 初始拖拽索引
            IndexDrag = GetIndex();

            if (0 <= IndexDrag && IndexDrag < dataGridItemsSource.Count)
            {
                // 重复拖拽已选择，重拿列表拖拽
                if (MovedItems.Contains(dataGridItemsSource[IndexDrag]))
                {
                    IsDraging = true;
                    return;
                }
                else
                {
                    MovedItems.Clear();
                }

                // This runs in the preview phase, before the grid handles the click, so
                // SelectedItems still holds the earlier selection and the clicked row is added
                // below.
                foreach (var selectItem in SelectedItems)
                {
                    // NewItemPlaceholder 一定不能是拖拽的行
                    if (selectItem != CollectionView.NewItemPlaceholder)
                    {
                        MovedItems.Add(selectItem);
                    }
                }

                // 确保存在下单击的项目并被纳入拖拽列
                if (0 <= IndexDrag && IndexDrag < dataGridItemsSource.Count)
                {
                    // AddMoveItems skips duplicates. IndexDrag is then reset, so the release after
                    // this first press moves nothing.
                    AddMoveItems(dataGridItemsSource[IndexDrag]);
                }

                // 这个单击确保一定下单击的存在
                IndexDrag = -1;
            }
        }

        // 鼠标移动事件
        private void DataGridMouseMove(object sender, MouseEventArgs e)
        {
            if (!AllowDrop || !IsDraging)
            {
                return;
            }

            GetIndex();

            ChangeCursor();

            if (CurMouseRow == null)
            {
                return;
            }

            // 根据光标位置在行的上方或下方显示边框
            if (IsCursorBottomRow)
            {
                // A thick bottom or top border marks whether the rows will land after or before
                // this row.
                CurMouseRow.BorderThickness = new Thickness(0, 0, 0, 5);
            }
            else
            {
                CurMouseRow.BorderThickness = new Thickness(0, 5, 0, 0);
            }

            CurMouseRow.BorderBrush = AnimatedBrush;
        }

        private void DataGridPreviewMouseLeftUp(object sender, MouseButtonEventArgs e)
        {
            // 恢复光标
            DefaultCursor();

            // 标识恢复非拖拽状态
            IsDraging = false;
            if (!AllowDrop)
            {
                // 这两行代码必须，避免出现SelectedCell无效的情况
                IndexDrag = -1;
                this.UpdateLayout();
                return;
            }

            int inchoateIndex = GetIndex();

            // When no drag was started, or the release is on the start row, nothing moves.
            // MovedItems takes the selection after this click, so the next press on one of those
            // rows starts a drag.
            if (IndexDrag == -1 || inchoateIndex == IndexDrag)
            {
                MovedItems.Clear();
                foreach (var item in SelectedItems)
                {
                    MovedItems.Add(item);
                }

                // 这两行代码必须，避免出现SelectedCell无效的情况
                IndexDrag = -1;
                this.UpdateLayout();
                return;
            }

            IsDraging = false;

            if (MovedItems.Count == 0)
            {
                return;
            }

            int index = inchoateIndex;
            // The drop index is the hovered row plus one in its lower half, so releasing on the
            // lower half of row 2 gives 3. Releasing off any row gives -1 and nothing moves.
            if (IsCursorBottomRow && index >= 0)
            {
                index++;
            }

            if (index < 0)
            {
                return;
            }

            if (RowsDropEvent != null)
            {
                // The handler takes over the reordering. It receives the same MovedItems list that
                // is cleared right after it returns, so it must use or copy the items during the
                // call.
                RowsDropEvent(this, new RowsDropEventArgs(MovedItems, IndexDrag, index));
            }
            else
            {
                DefaultChangeModel(index);
            }

            MovedItems.Clear();

            Focus();

            // 这两行代码必须，避免出现SelectedCell无效的情况
            IndexDrag = -1;
            this.UpdateLayout();
        }

        /// <summary>
        /// 鼠标键盘事件，为退出Esc，取消拖拽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                CancelMove();
            }
        }

        /// <summary>
        /// 避免拖拽DataGrid造成的应为DataGrid.Ctrl隐含连接选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            // While dragging, any selection change is undone so the drag leaves the selection
            // alone.
            if (!AllowDrop || !IsDraging || SelectedItems.Count == 0)
            {
                return;
            }

            // 先DataGrid去除选中分配，再拖拽
            UnselectAll();
        }

        #endregion

        /// <summary>
        /// 自定义Boolean类型产生的列的属性，为Boolean则显示复选框
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAutoGeneratingColumn(DataGridAutoGeneratingColumnEventArgs e)
        {
            if (e.PropertyType == typeof(bool))
            {
                // The check-box column binds two-way to the same property, pushes each change at
                // once and keeps the generated header.
                DataGridCheckBoxMultipleSelectColumn column = new DataGridCheckBoxMultipleSelectColumn();
                column.Binding = new Binding(e.PropertyName) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
                column.Header = e.Column.Header;
                e.Column = column;
            }
            base.OnAutoGeneratingColumn(e);
        }

        /// <summary>
        /// Ctrl+Delete自动操作产生的事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnExecutedDelete(ExecutedRoutedEventArgs e)
        {
            // Replaces the default delete without calling the base, so rows are removed only from
            // an IList ItemsSource. In Extended mode the grid's live SelectedItems list is passed.
            if (SelectionMode == DataGridSelectionMode.Single)
            {
                DataGridAttachExt.RemoveItem(this, SelectedItem);
            }
            else
            {
                DataGridAttachExt.RemoveItems(this, SelectedItems);
            }
        }
    }
}
