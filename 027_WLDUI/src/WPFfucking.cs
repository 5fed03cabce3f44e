/*
 * Adds a TreeView extension that selects an item by finding its generated container and calling
 * TreeViewItem's non-public Select method through reflection; any failure, such as a missing
 * container, is silently ignored.
 */
using System.Windows.Controls;

namespace WLDUI
{
    public static class WPFfucking
    {

    public static void SetSelectedItem(this TreeView control, object item) 
    {
        try { 
            System.Windows.DependencyObject o = 
            control.ItemContainerGenerator.ContainerFromItem(item);
            System.Reflection.MethodInfo selectMethod = 
            typeof(System.Windows.Controls.TreeViewItem).GetMethod("Select", 
            System.Reflection.BindingFlags.NonPublic | 
            System.Reflection.BindingFlags.Instance);
            selectMethod.Invoke(o, new object[] { true }); 
        } catch { }  
    }


    }

}
