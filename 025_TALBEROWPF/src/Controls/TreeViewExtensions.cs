/*
 * Adds attached behaviours to TreeView: ExpandAll expands realized items when the tree loads, and
 * EnableMultiSelect replaces native single selection with Ctrl, Shift and arrow-key
 * multi-selection. Selection lives in the attached IsSelected property on each TreeViewItem, whose
 * change callback copies item headers into the tree's SelectedItems list, while the private
 * AnchorItem property remembers where later Shift and arrow moves start. Mouse and key handlers
 * clear the native TreeViewItem.IsSelected and call MakeSingleSelection, MakeToggleSelection or
 * MakeAnchorSelection. A static dictionary shared by all trees holds press times so a quick
 * release on a selected item can narrow the selection to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TALBERO.WPF.Controls
{
    public class TreeViewExtensions:DependencyObject
    {
        /// <summary>
        /// The callback only hooks or unhooks the Loaded handler, so expansion happens at the next
        /// Loaded event; setting it true on a tree that has already loaded changes nothing until it
        /// loads again.
        /// </summary>
        public static readonly DependencyProperty ExpandAllProperty = DependencyProperty.RegisterAttached(
            "ExpandAll",
            typeof (bool),
            typeof (TreeViewExtensions),
            new FrameworkPropertyMetadata(false)
                {
                    PropertyChangedCallback = ExpandAllChanged
                });

        public static bool GetExpandAll(DependencyObject obj)
        {
            return (bool) obj.GetValue(ExpandAllProperty);
        }

        public static void SetExpandAll(DependencyObject obj, bool value)
        {
            obj.SetValue(ExpandAllProperty, value);
        }

        private static void ExpandAllChanged(DependencyObject s, DependencyPropertyChangedEventArgs args)
        {
            // The direct cast throws InvalidCastException if the property is set on anything other
            // than a TreeView.
            var treeview = (TreeView) s;
            var oldvalue = (bool) args.OldValue;
            var newvalue = (bool) args.NewValue;

            // A new delegate to the same static method compares equal to the one added earlier, so
            // RemoveHandler detaches it.
            if (oldvalue)
            {
                treeview.RemoveHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnTreeViewLoaded));
            }


            if (newvalue)
            {
                treeview.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnTreeViewLoaded));
            }
        }

        /// <summary>
        /// Only items whose containers already exist are reached; ContainerFromItem returns null
        /// for the rest and they are skipped. Each top-level item's descendants are expanded before
        /// the item itself.
        /// </summary>
        private static void OnTreeViewLoaded(object sender, RoutedEventArgs e)
        {
            var tree = sender as TreeView;
            if (tree != null)
            {
                foreach (object temp in tree.Items)
                {
                    var item = tree.ItemContainerGenerator.ContainerFromItem(temp) as TreeViewItem;
                    if (item != null)
                    {
                        ExpandAll(item, true);
                        item.IsExpanded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Recurses depth-first, expanding children before their parent; an item without a
        /// generated container is skipped together with its whole subtree.
        /// </summary>
        private static void ExpandAll(ItemsControl items, bool expand)
        {
            foreach (object temp in items.Items)
            {
                var item = items.ItemContainerGenerator.ContainerFromItem(temp) as TreeViewItem;
                if (item != null)
                {
                    ExpandAll(item, expand);
                }

                var treeViewItem = item;
                if (treeViewItem != null)
                {
                    treeViewItem.IsExpanded = true;
                }
            }
        }


        /// <summary>
        /// BindsTwoWayByDefault makes a binding on this property two-way unless the binding says
        /// otherwise; the callback adds or removes the mouse and key handlers.
        /// </summary>
        public static readonly DependencyProperty EnableMultiSelectProperty = DependencyProperty.RegisterAttached(
            "EnableMultiSelect",
            typeof(bool),
            typeof(TreeViewExtensions),
            new FrameworkPropertyMetadata(false)
            {
                PropertyChangedCallback = EnableMultiSelectChanged,
                BindsTwoWayByDefault = true
            });

        public static bool GetEnableMultiSelect(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableMultiSelectProperty);
        }

        public static void SetEnableMultiSelect(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableMultiSelectProperty, value);
        }

        /// <summary>
        /// The default list instance lives in the metadata; a tree that enables multi-select
        /// without setting SelectedItems is given its own list.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
        DependencyProperty.RegisterAttached(
        "SelectedItems",
        typeof(IList),
        typeof(TreeViewExtensions),
        new PropertyMetadata(new List<object>()));

        public static IList GetSelectedItems(DependencyObject obj)
        {
            return (IList)obj.GetValue(SelectedItemsProperty);
        }

        public static void SetSelectedItems(DependencyObject obj, IList value)
        {
            obj.SetValue(SelectedItemsProperty, value);
        }

        /// <summary>
        /// Private per-tree record of the item last single-selected or toggled; Shift-clicks and
        /// arrow keys measure from it.
        /// </summary>
        private static readonly DependencyProperty AnchorItemProperty =
        DependencyProperty.RegisterAttached(
        "AnchorItem",
        typeof(TreeViewItem),
        typeof(TreeViewExtensions),
        new PropertyMetadata(null));

        private static TreeViewItem GetAnchorItem(DependencyObject obj)
        {
            return (TreeViewItem)obj.GetValue(AnchorItemProperty);
        }

        private static void SetAnchorItem(DependencyObject obj, TreeViewItem value)
        {
            obj.SetValue(AnchorItemProperty, value);
        }

        /// <summary>
        /// Turning the flag on gives the tree its own SelectedItems list unless one is set locally,
        /// then subscribes six handlers; turning it off removes the same six.
        /// </summary>
        private static void EnableMultiSelectChanged(DependencyObject s, DependencyPropertyChangedEventArgs args)
        {
            var treeview = (TreeView)s;
            var oldValue = (bool)args.OldValue;
            var newValue = (bool)args.NewValue;

            if (oldValue)
            {
                treeview.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown));
                treeview.RemoveHandler(UIElement.MouseMoveEvent, new MouseEventHandler(MouseMove));
                treeview.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ItemClicked));
                treeview.RemoveHandler(UIElement.MouseRightButtonDownEvent, new MouseButtonEventHandler(ItemClicked));
                treeview.RemoveHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(MouseLeftButtonUp));
                treeview.RemoveHandler(UIElement.KeyDownEvent, new KeyEventHandler(KeyDown));

            }


            if (newValue)
            {
                // ReadLocalValue returns UnsetValue only when neither a local value nor a binding
                // exists, so a list supplied through a binding is kept rather than replaced.
                if (treeview.ReadLocalValue(SelectedItemsProperty) == DependencyProperty.UnsetValue)
                {
                    SetSelectedItems(treeview, new List<object>());
                }

                treeview.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown));
                treeview.AddHandler(UIElement.MouseMoveEvent, new MouseEventHandler(MouseMove));
                // These four are registered with handledEventsToo, so they still run after the
                // TreeViewItem itself marks the click or key as handled.
                treeview.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ItemClicked), true);
                treeview.AddHandler(UIElement.MouseRightButtonDownEvent, new MouseButtonEventHandler(ItemClicked), true);
                treeview.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(MouseLeftButtonUp), true);
                treeview.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(KeyDown), true);
            }
        }

        /// <summary>
        /// Climbs visual parents from the item until the next parent is a TreeView and returns that
        /// TreeView. The item must already be inside a TreeView's visual tree; otherwise the climb
        /// passes the root and GetParent is called with null, which throws.
        /// </summary>
        private static TreeView GetTree(TreeViewItem item)
        {
            Func<DependencyObject, DependencyObject> parent = o => VisualTreeHelper.GetParent(o);

            FrameworkElement i = item;


            while (!(parent(i) is TreeView))
            {
                i = (FrameworkElement)parent(i);
            }

            return (TreeView)parent(i);
        }

        /// <summary>
        /// The change callback fires only when the value actually changes, so setting true on an
        /// item that is already true adds nothing to SelectedItems.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
        DependencyProperty.RegisterAttached("IsSelected", typeof(bool), typeof(TreeViewExtensions),
        new PropertyMetadata(false)
        {
            PropertyChangedCallback = RealSelectedChanged
        });

        public static bool GetIsSelected(DependencyObject obj)
        {
            return (bool)(obj.GetValue(IsSelectedProperty));
        }

        public static void SetIsSelected(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSelectedProperty, value);
        }

        /// <summary>
        /// Copies the item's Header, not its container, into the tree's SelectedItems: added when
        /// the flag turns true, removed when it turns false.
        /// </summary>
        private static void RealSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var item = (TreeViewItem)sender;
            var tree = GetTree(item);

            if (tree == null)
            {
                return;
            }

            var list = GetSelectedItems(tree);
            if (list != null)
            {
                var selected = GetIsSelected(item);
                if (selected)
                {
                    // An ArgumentException from the list's Add is swallowed, so the attached flag
                    // stays true even when the header was not added.
                    try
                    {
                        list.Add(item.Header);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
                else
                {
                    // With the default List<object>, Remove drops the first equal header, so two
                    // items with equal headers are not told apart in the list.
                    list.Remove(item.Header);
                }
            }
        }

        /// <summary>
        /// Ctrl+A marks every container reachable through expanded items, adding to the current
        /// selection without clearing any of it. Up and Down move from the anchor to the previous
        /// or next reachable item, single-selecting it or, with Ctrl held, toggling it. Other keys
        /// are left untouched.
        /// </summary>
        private static void KeyDown(object sender, KeyEventArgs e)
        {
            var tree = (TreeView)sender;
            // Modifiers must equal Control exactly, so Ctrl+Shift+A is not treated as select-all.
            if (e.Key == Key.A && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                foreach (var item in GetExpandedTreeViewItems(tree))
                {
                    SetIsSelected(item, true);
                }

                e.Handled = true;
            }
            else if (e.Key == Key.Up || e.Key == Key.Down)
            {
                // Clears the native IsSelected on the container of tree.SelectedItem when that
                // container is found, keeping selection on the attached property alone.
                var lastItem = (TreeViewItem)tree.ItemContainerGenerator.ContainerFromItem(tree.SelectedItem);
                if (lastItem != null)
                {
                    lastItem.IsSelected = false;
                }

                TreeViewItem previousItem = null;
                foreach (var item in GetExpandedTreeViewItems(tree))
                {
                    // With no anchor yet, the first reachable item is chosen and the loop stops,
                    // whichever arrow was pressed.
                    if (GetAnchorItem(tree) == null)
                    {
                        if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
                        {
                            MakeToggleSelection(tree, item);
                        }
                        else
                        {
                            MakeSingleSelection(tree, item);
                        }

                        break;
                    }

                    // Up: when the anchor is reached, the item seen just before it is chosen.
                    // Example: reachable items A, B, C with anchor B gives A; if the anchor is the
                    // first item there is nothing above it and nothing changes.
                    if (e.Key == Key.Up)
                    {
                        if (item == GetAnchorItem(tree))
                        {
                            if (previousItem == null)
                            {
                                break;
                            }

                            if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
                            {
                                MakeToggleSelection(tree, previousItem);
                            }
                            else
                            {
                                MakeSingleSelection(tree, previousItem);
                            }

                            break;
                        }
                    }
                    else if (previousItem == GetAnchorItem(tree))
                    {
                        // Down: the item right after the anchor is chosen, so anchor B among A, B,
                        // C gives C; if the anchor is the last reachable item the loop ends
                        // without a change.
                        if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
                        {
                            MakeToggleSelection(tree, item);
                        }
                        else
                        {
                            MakeSingleSelection(tree, item);
                        }

                        break;
                    }

                    // previousItem trails one step behind so both directions can compare against
                    // the anchor in one pass.
                    previousItem = item;
                }
                // The arrow key is marked handled even when no item was chosen, so handlers
                // further up the route that skip handled events do not see it.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs on the way down, before the item sees the press. Without Ctrl or Shift, an
        /// unselected item becomes the only selection at once, while a press on an already selected
        /// item only stamps the time in times and leaves the decision to MouseLeftButtonUp, so an
        /// existing multi-selection survives the press.
        /// </summary>
        private static void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var item = FindTreeViewItem(e.OriginalSource);
            if (item == null)
            {
                return;
            }

            var tree = (TreeView)sender;

            // Native IsSelected is cleared here, and again in ItemClicked after the item's own
            // handler has run.
            item.IsSelected = false;

            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) == 0)
            {
                if (!GetIsSelected(item))
                {
                    MakeSingleSelection(tree, item);
                }
                else
                {
                    if (!times.ContainsKey(item))
                    {
                        times.Add(item, DateTime.Now);
                    }
                    else
                    {
                        times[item] = DateTime.Now;
                    }

                    return;
                }
            }

            // With Ctrl or Shift held, or after a single-selection, any pending stamp for this
            // item is dropped so a later release does not narrow the selection.
            times.Remove(item);
        }

        /// <summary>
        /// Any movement cancels every pending narrowing, so pressing a selected item and then
        /// moving keeps the multi-selection on release; times is static, so stamps from other trees
        /// are dropped too.
        /// </summary>
        static void MouseMove(object sender, MouseEventArgs e)
        {
            times.Clear();
        }

        /// <summary>
        /// Registered with handledEventsToo, so it runs after the item has handled the press. Left
        /// with Ctrl toggles, with Shift extends from the anchor, with neither single-selects an
        /// unselected item; Ctrl and Shift together change nothing. Right without modifiers keeps a
        /// selected item's group and only moves the anchor, otherwise single-selects; any modifier
        /// makes a right-click do nothing.
        /// </summary>
        private static void ItemClicked(object sender, MouseButtonEventArgs e)
        {
            var item = FindTreeViewItem(e.OriginalSource);
            if (item == null)
                return;

            var tree = (TreeView)sender;

            item.IsSelected = false;

            // Ensure that if a right-click on an item, which is already selected, doesn't modify the selection
            switch (e.ChangedButton)
            {
                case MouseButton.Left:
                    if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != (ModifierKeys.Control | ModifierKeys.Shift))
                    {
                        if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                            MakeToggleSelection(tree, item);
                        else if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                            MakeAnchorSelection(tree, item, true);
                        else if (!GetIsSelected(item))
                        {
                            MakeSingleSelection(tree, item);
                        }
                    }
                    break;
                case MouseButton.Right:
                    if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) == 0)
                    {
                        if (GetIsSelected(item))
                        {
                            UpdateAnchorAndActionItem(tree, item);
                        }
                        else
                        {
                            MakeSingleSelection(tree, item);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Completes a deferred press: a stamp exists only when PreviewMouseLeftButtonDown saw an
        /// unmodified press on an already selected item and no MouseMove has cleared it since.
        /// Example: X and Y selected, press X and release 0.3 s later without moving, and only X
        /// stays selected; released at 1.2 s, both stay.
        /// </summary>
        static void MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var item = FindTreeViewItem(e.OriginalSource);
            if (item == null)
            {
                return;
            }

            var tree = (TreeView)sender;

            if (times.ContainsKey(item))
            {
                var time = (DateTime.Now - times[item]).TotalSeconds;
                if (time < 1)
                {
                    MakeSingleSelection(tree, item);
                }

                // The stamp is removed either way, so the next release needs a fresh press.
                times.Remove(item);
            }
        }

        /// <summary>
        /// Walks visual parents from the event source until a TreeViewItem is found; returns null
        /// when the chain ends or the source is not a DependencyObject.
        /// </summary>
        static TreeViewItem FindTreeViewItem(object obj)
        {
            var item = obj as DependencyObject;
            if (item == null)
            {
                return null;
            }

            if (item is TreeViewItem)
            {
                return (TreeViewItem)item;
            }

            return FindTreeViewItem(VisualTreeHelper.GetParent(item));
        }

        /// <summary>
        /// Helper method to iterate through all items in a tree, which has been recently expanded.
        /// </summary>
        private static IEnumerable<TreeViewItem> GetExpandedTreeViewItems(ItemsControl tree)
        {
            // Yields in display order, parent before children, descending only into expanded
            // items; unrealized containers and their subtrees are skipped. Example: expanded A
            // with children A1, A2, and collapsed B with child B1, gives A, A1, A2, B.
            for (var i = 0; i < tree.Items.Count; i++)
            {
                var item = (TreeViewItem)tree.ItemContainerGenerator.ContainerFromIndex(i);
                if (item != null)
                {
                    yield return item;
                    if (item.IsExpanded)
                    {
                        foreach (var subItem in GetExpandedTreeViewItems(item))
                        {
                            yield return subItem;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Perform an anchor-selection. Called when a users performs a shift-selection.
        /// </summary>
        private static void MakeAnchorSelection(TreeView tree, TreeViewItem actionItem, bool clearCurrent)
        {
            // Without an anchor, the last selected item in display order becomes the anchor; if
            // none is selected, the reachable item after skipping the first three is used, and
            // with three or fewer reachable items there is still no anchor and nothing changes.
            if (GetAnchorItem(tree) == null)
            {
                var selectedVoord = GetSelectedTreeViewItems(tree);
                if (selectedVoord.Count > 0)
                {
                    SetAnchorItem(tree, selectedVoord[selectedVoord.Count - 1]);
                }
                else
                {
                    SetAnchorItem(tree, GetExpandedTreeViewItems(tree).Skip(3).FirstOrDefault());
                }

                if (GetAnchorItem(tree) == null)
                {
                    return;
                }
            }

            // The anchor is not moved here, so successive Shift-clicks all measure from the same
            // item.
            var anchorItem = GetAnchorItem(tree);

            var items = GetExpandedTreeViewItems(tree);
            var inBetween = false;

            // inBetween flips at each boundary, so items from the first boundary met to the
            // second, inclusive, are selected and, with clearCurrent true, all others are cleared.
            // Example: A, B, C, D, E with anchor B and click on D selects B, C, D and clears A and
            // E.
            foreach (var item in items)
            {
                var isBoundary = (item == anchorItem || item == actionItem);
                if (isBoundary)
                {
                    inBetween = !inBetween;
                }

                if (inBetween || isBoundary)
                {
                    SetIsSelected(item, true);
                }
                else
                {
                    if (!clearCurrent)
                    {
                        break;
                    }

                    SetIsSelected(item, false);
                }
            }
        }

        /// <summary>
        /// Unlike GetExpandedTreeViewItems, this descends into every realized container, expanded
        /// or not.
        /// </summary>
        private static IEnumerable<TreeViewItem> GetRealizedTreeViewItems(ItemsControl tree)
        {
            for (var i = 0; i < tree.Items.Count; i++)
            {
                var item = tree.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItem;
                if (item != null)
                {
                    yield return item;
                    foreach (var subItem in GetRealizedTreeViewItems(item))
                    {
                        yield return subItem;
                    }
                }
            }
        }

        /// <summary>
        /// Only reachable items count, so selected items under collapsed parents are ignored when
        /// picking an anchor.
        /// </summary>
        private static List<TreeViewItem> GetSelectedTreeViewItems(TreeView tree)
        {
            return GetExpandedTreeViewItems(tree).Where(i => GetIsSelected(i)).ToList();
        }

        /// <summary>
        /// Selects a single item, but deselects all others.
        /// </summary>
        private static void MakeSingleSelection(TreeView tree, TreeViewItem item)
        {
            // Uses the realized walk, so items hidden under collapsed parents are cleared as well;
            // each change goes through RealSelectedChanged, updating SelectedItems item by item.
            foreach (var i in GetRealizedTreeViewItems(tree))
            {
                if (i != null)
                {
                    if (i != item)
                    {
                        SetIsSelected(i, false);
                    }
                    else
                    {
                        SetIsSelected(i, true);
                    }
                }
            }
            // The chosen item becomes the anchor for later Shift-clicks and arrow moves.
            UpdateAnchorAndActionItem(tree, item);
        }

        /// <summary>
        /// Toggles the selection of an item
        /// </summary>
        private static void MakeToggleSelection(TreeView tree, TreeViewItem item)
        {
            // The anchor moves even when the item is being deselected, so a following Shift-click
            // ranges from the item just cleared.
            SetIsSelected(item, !GetIsSelected(item));
            UpdateAnchorAndActionItem(tree, item);
        }

        private static void UpdateAnchorAndActionItem(TreeView tree, TreeViewItem item)
        {
            SetAnchorItem(tree, item);
        }

        /// <summary>
        /// Stores the time of click on every element
        /// </summary>
        private static readonly Dictionary<TreeViewItem, DateTime> times = new Dictionary<TreeViewItem, DateTime>();
    }
}
