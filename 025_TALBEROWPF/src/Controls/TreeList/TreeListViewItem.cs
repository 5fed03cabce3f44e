/*
 * A tree view item that knows how deeply it is nested. Each item generates its children as this
 * same type, so Level can walk up the whole chain of parent containers.
 */
using System.Windows;
using System.Windows.Controls;

namespace TALBERO.WPF.Controls.TreeList
{
    public class TreeListViewItem : TreeViewItem
    {
        /// <summary>
        /// The value -1 means Level has not been computed yet. After the first read, the result is
        /// cached and never recomputed.
        /// </summary>
        int _level = -1;

        static TreeListViewItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewItem), new FrameworkPropertyMetadata(typeof(TreeListViewItem)));
        }

        public int Level
        {
            get
            {
                if (_level == -1)
                {
                    TreeListViewItem parent =
                        ItemsControlFromItemContainer(this) as TreeListViewItem;

                    // A top-level item has no TreeListViewItem owner and gets 0. Its child gets 0
                    // + 1 = 1, and a grandchild gets 2.
                    _level = (parent != null) ? parent.Level + 1 : 0;
                }
                return _level;
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeListViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeListViewItem;
        }
    }
}
