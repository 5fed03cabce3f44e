/*
 * Carries a drop to RowsDropEvent handlers: the moved items, the row the drag started from and the
 * target insertion index, all fixed at construction and read-only.
 */
using System.Collections.Generic;

namespace TALBERO.WPF.Controls.DataGridExtension
{
    /// <summary>
    /// DataGrid拖拽数据的自定义的参数
    /// </summary>
    public class RowsDropEventArgs
    {
        private IList<object> movedItems = new List<object>();

        private int rowDragIndex = -1;

        private int rowDropIndex = -1;

        public RowsDropEventArgs(IList<object> selectedItems, int start, int end)
        {
            // The list is kept by reference, so later changes made by the caller show through
            // MovedItems.
            this.movedItems = selectedItems;
            this.rowDragIndex = start;
            this.rowDropIndex = end;
        }

        public IList<object> MovedItems
        {
            get
            {
                return movedItems;
            }
        }

        public int RowDragIndex
        {
            get
            {
                return rowDragIndex;
            }
        }

        public int RowDropIndex
        {
            get
            {
                return rowDropIndex;
            }
        }
    }
}
