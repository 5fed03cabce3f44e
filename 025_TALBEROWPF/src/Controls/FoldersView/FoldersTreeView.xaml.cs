/*
 * Shows a lazily loaded folder tree with a single Desktop root; beneath it are My Documents,
 * Computer (one node per drive), Network and the Desktop's own subfolders. A node that may have
 * children gets a placeholder child with empty text so its expander shows, and Tree_Expanded swaps
 * the placeholder for real children on first opening. Network and network-computer nodes are
 * filled on a thread-pool thread, and the results are passed back with Dispatcher.Invoke before
 * nodes are added. Setting SelectedFolderPath rebuilds the tree and walks down it, loading and
 * expanding each level, to select the matching node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace TALBERO.WPF.Controls.FoldersView
{
   /// <summary>
   /// Interaction logic for FoldersTreeView.xaml
   /// </summary>
   public partial class FoldersTreeView : UserControl
   {
      /// <summary>
      /// Updated by treeView_SelectedItemChanged and by both path walkers; null until something is
      /// selected.
      /// </summary>
      private FolderItem selectedItem;

      public FoldersTreeView()
      {
         this.InitializeComponent();

         treeView.Resources = FoldersViewStyles.ControlResources;
         Init();
      }
      public FolderItem RootItem
      {
         // Init binds a list holding only the Desktop node, so index 0 is that node.
         get { return treeView.Items[0] as FolderItem; }
      }

      public FolderItem SelectedItem
      {
         get
         {
            return this.selectedItem;
         }
         set
         {
            this.selectedItem = value;
         }
      }

      /// <summary>
      /// Returns an empty string rather than null when nothing is selected.
      /// </summary>
      public string SelectedFolderPath
      {
         get
         {
            if (this.SelectedItem == null)
            {
               return "";
            }
            return this.SelectedItem.Path;
         }
         set
         {
            string newPath = value;
            // A null, empty or nonexistent path resets the tree to its initial layout instead of
            // selecting anything.
            if (string.IsNullOrEmpty(newPath) || !Directory.Exists(newPath))
            {
               Init();
               return;
            }
            // A path starting with two backslashes is a UNC path such as \\server\share\dir and is
            // found under the Network node; any other path is walked from Computer, Desktop or My
            // Documents.
            if (newPath.StartsWith(@"\\"))
            {
               this.CreateNetPath(newPath);
               return;
            }
            this.CreateLocalPath(newPath);
         }
      }

      /// <summary>
      /// Builds a new tree on each call and discards the old nodes and their expansion state.
      /// Desktop and Computer are marked fully loaded because their children are created here; the
      /// other nodes get a placeholder so Tree_Expanded loads them later.
      /// </summary>
      private void Init()
      {
         IList<FolderItem> items = new List<FolderItem>();

         FolderItem itemDesktop = new FolderItem(FolderViewResource.Desktop, Environment.GetFolderPath(Environment.SpecialFolder.Desktop), DirectoryType.Desktop);
         itemDesktop.IsFullyLoaded = true;
         itemDesktop.IsExpanded = true;

         FolderItem itemMyDoc = new FolderItem(FolderViewResource.MyDocuments, Environment.GetFolderPath(Environment.SpecialFolder.Personal), DirectoryType.MyDocuments);
         itemMyDoc.Items.Add(new FolderItem("", itemMyDoc.Path));
         itemDesktop.Items.Add(itemMyDoc);

         DriveInfo[] drivers = DriveInfo.GetDrives();
         FolderItem itemMyPC = new FolderItem(FolderViewResource.Computer, "", DirectoryType.Computer);
         itemDesktop.Items.Add(itemMyPC);
         itemMyPC.IsFullyLoaded = true;

         foreach (DriveInfo drv in drivers)
         {
            FolderItem itemDrv = new FolderItem(drv.Name, drv.RootDirectory.FullName, DirectoryType.Drive);
            itemDrv.Items.Add(new FolderItem("", drv.RootDirectory.FullName));
            itemMyPC.Items.Add(itemDrv);
         }

         FolderItem itemNet = new FolderItem(FolderViewResource.Net, "", DirectoryType.Net);
         // Network has no path; its children come from FolderItem.GetShareComputers when the node
         // is expanded.
         itemNet.Items.Add(new FolderItem("", ""));
         itemDesktop.Items.Add(itemNet);

         DirectoryInfo diDesktop = new DirectoryInfo(itemDesktop.Path);
         // If listing the Desktop subfolders fails, the error is swallowed and only the fixed
         // nodes remain.
         try
         {
            DirectoryInfo[] rootDirs = diDesktop.GetDirectories();
            for (int i = 0; i < rootDirs.Length; i++)
            {
               FolderItem it = new FolderItem(rootDirs[i].Name, rootDirs[i].FullName);
               it.Items.Add(new FolderItem("", rootDirs[i].FullName));
               itemDesktop.Items.Add(it);
            }
         }
         catch
         {
         }
         items.Add(itemDesktop);
         treeView.ItemsSource = items;
      }

      /// <summary>
      /// Selects a UNC path by descending from Network to the computer and then through each name
      /// from the share down. For example, \\srv\data\a\b gives nodeName1 "srv" and, after the
      /// reversal and the root rename, arr ["data", "a", "b"].
      /// </summary>
      private void CreateNetPath(string newPath)
      {
         // The setter has already checked that the path exists; this call supplies the
         // DirectoryInfo used to walk up to the share root.
         DirectoryInfo diArr = Directory.CreateDirectory(newPath);
         // Strips the two leading backslashes, so the text before the next backslash is the
         // computer name.
         newPath = newPath.Substring(2, newPath.Length - 2);
         int index = newPath.IndexOf(@"\");
         // A bare \\server with no further backslash leaves the tree unchanged.
         if (index != -1)
         {
            string nodeName1 = newPath.Substring(0, index);

            List<string> arr = new List<string>();
            string nodeName2 = diArr.Root.Name;
            arr.Add(diArr.Name);
            if (diArr.Name != nodeName2)
            {
               DirectoryInfo di = diArr;
               while (di.Name != nodeName2)
               {
                  di = di.Parent;
                  arr.Add(di.Name);
               }
            }
            arr.Reverse();
            // The root's name is \\server\share; the share node is shown by its name alone.
            arr[0] = Path.GetFileName(arr[0].TrimEnd('\\'));
            this.Init();
            FolderItem item = null;
            foreach (FolderItem it in this.RootItem.Items)
            {
               if (it.Text == FolderViewResource.Net)
               {
                  it.ChildrenLoad();
                  it.IsExpanded = true;
                  item = it;
                  break;
               }
            }

            foreach (FolderItem it in item.Items)
            {
               if (it.Text == nodeName1)
               {
                  it.ChildrenLoad();
                  it.IsExpanded = true;
                  item = it;
                  break;
               }
            }

            // A name that matches no child leaves item where it is, so the remaining names are
            // matched against the same node and the deepest match reached gets selected.
            foreach (string nodeName in arr)
            {
               if (item != null)
               {
                  foreach (FolderItem it in item.Items)
                  {
                     if (it.Text == nodeName)
                     {
                        it.ChildrenLoad();
                        it.IsExpanded = true;
                        item = it;
                        break;
                     }
                  }
               }
            }
            if (item != null)
            {
               item.IsSelected = true;
               this.selectedItem = item;
            }
         }
      }

      /// <summary>
      /// Selects a local path by collecting folder names upward from the target until it reaches
      /// the drive root, the Desktop folder or My Documents, then descending from the matching top
      /// node. For example, if Desktop is C:\Users\name\Desktop, the path C:\Users\name\Desktop\p\q
      /// stops at Desktop with arr ["p", "q"] and search 1.
      /// </summary>
      private void CreateLocalPath(string newPath)
      {
         DirectoryInfo diArr = Directory.CreateDirectory(newPath);
         List<string> arr = new List<string>();
         string nodeName = diArr.Root.Name;
         // 0 starts the walk at Computer, 1 at the Desktop root, and 2 at My Documents.
         byte search = 0;
         arr.Add(diArr.Name);
         if (diArr.Name != nodeName)
         {
            DirectoryInfo di = diArr;
            // The root's name is added before the loop ends, so C:\a\b gives arr [b, a, C:\], and
            // after reversal the first step matches the drive node, whose text is the drive name.
            while (di.Name != nodeName)
            {
               di = di.Parent;
               // The full paths are compared as exact strings; the nearest Desktop or My Documents
               // ancestor ends the climb, and the path is then reached through that node instead
               // of through its drive.
               if (di.FullName == Environment.GetFolderPath(Environment.SpecialFolder.Desktop))
               {
                  search = 1;
                  break;
               }
               if (di.FullName == Environment.GetFolderPath(Environment.SpecialFolder.Personal))
               {
                  search = 2;
                  break;
               }
               arr.Add(di.Name);
            }
         }
         arr.Reverse();
         this.Init();
         FolderItem item = null;
         if (search == 0)
         {
            foreach (FolderItem it in this.RootItem.Items)
            {
               if (it.Text == FolderViewResource.Computer)
               {
                  // Computer was marked fully loaded by Init and its drive nodes already exist, so
                  // it only needs expanding.
                  it.IsExpanded = true;
                  item = it;
                  break;
               }
            }
         }
         else if (search == 1)
         {
            item = this.RootItem;
         }
         else
         {
            foreach (FolderItem it in this.RootItem.Items)
            {
               if (it.Text == FolderViewResource.MyDocuments)
               {
                  it.ChildrenLoad();
                  it.IsExpanded = true;
                  item = it;
                  break;
               }
            }
         }
         foreach (string nameFol in arr)
         {
            if (item != null)
            {
               foreach (FolderItem it in item.Items)
               {
                  if (it.Text == nameFol)
                  {
                     it.ChildrenLoad();
                     it.IsExpanded = true;
                     item = it;
                     break;
                  }
               }
            }
         }
         if (item != null)
         {
            // The walk expanded the target node; it is collapsed again so that only its ancestors
            // stay open, and then it is selected.
            item.IsExpanded = false;
            item.IsSelected = true;
            this.selectedItem = item;
         }
      }

      /// <summary>
      /// Runs on a thread-pool thread. It fetches the share names for the computer named by the
      /// node's text, then blocks in Dispatcher.Invoke until UpdateNetComputer has added the nodes
      /// on the UI thread.
      /// </summary>
      private void FillNetComputer(object state)
      {
         FolderItem item = (FolderItem)state;
         string nameComputer = item.Text;
         List<string> folders = FolderItem.GetShareFolders(nameComputer);

         this.Dispatcher.Invoke(new UpdateTreeViewDelegate(this.UpdateNetComputer), item, folders);
      }

      private delegate void UpdateTreeViewDelegate(FolderItem status, List<string> folders);
      /// <summary>
      /// Builds each share's UNC path from the computer and share names; for example, srv and data
      /// give \\srv\data. It gives each share a placeholder child so the share loads like a folder,
      /// and clearing IsWorking ends the busy state set in Tree_Expanded.
      /// </summary>
      private void UpdateNetComputer(FolderItem item, List<string> folders)
      {
         foreach (string fol in folders)
         {
            string nameFol2 = @"\\" + item.Text + @"\" + fol;
            FolderItem newit = new FolderItem(fol, nameFol2);
            newit.Items.Add(new FolderItem("", newit.Path));
            item.Items.Add(newit);
         }
         item.RefreshItems();
         item.IsWorking = false;
      }

      /// <summary>
      /// Runs on a thread-pool thread; the computer list is handed to UpdateNet on the UI thread.
      /// </summary>
      private void FillNet(object state)
      {
         FolderItem item = (FolderItem)state;

         List<string> computers = FolderItem.GetShareComputers();

         this.Dispatcher.Invoke(new UpdateNetDelegate(this.UpdateNet), item, computers);
      }

      private delegate void UpdateNetDelegate(FolderItem status, List<string> computers);
      private void UpdateNet(FolderItem item, List<string> computers)
      {
         for (int i = 0; i < computers.Count; i++)
         {
            // Removes every backslash, so a name such as \\srv becomes srv; FillNetComputer later
            // uses that text as the computer name.
            string compName = computers[i].Replace(@"\", "");

            FolderItem newit = new FolderItem(compName, "", DirectoryType.NetComputer);
            newit.Items.Add(new FolderItem("", ""));
            item.Items.Add(newit);
         }
         item.RefreshItems();
         item.IsWorking = false;
      }

      /// <summary>
      /// Expanded bubbles up, so e.OriginalSource is the TreeViewItem that actually opened. Only
      /// nodes not yet fully loaded are filled: the placeholder is cleared, then real children are
      /// added, directly for folders and on the thread pool for network nodes.
      /// </summary>
      private void Tree_Expanded(object sender, RoutedEventArgs e)
      {
         FolderItem item = (e.OriginalSource as TreeViewItem).Header as FolderItem;
         if ((item != null) && (item.IsFullyLoaded == false))
         {
            item.Items.Clear();
            if (item.DirectoryType == DirectoryType.Net)
            {
               item.IsWorking = true;
               ThreadPool.QueueUserWorkItem(new WaitCallback(FillNet), item);
            }
            else if (item.DirectoryType == DirectoryType.NetComputer)
            {
               item.IsWorking = true;
               ThreadPool.QueueUserWorkItem(new WaitCallback(FillNetComputer), item);
            }
            else
            {
               DirectoryInfo diDesktop = new DirectoryInfo(item.Path);
               // A folder whose subfolders cannot be listed ends up with no children and is still
               // marked loaded, so it is not retried.
               try
               {
                  DirectoryInfo[] rootDirs = diDesktop.GetDirectories();
                  for (int i = 0; i < rootDirs.Length; i++)
                  {
                     FolderItem it = new FolderItem(rootDirs[i].Name, rootDirs[i].FullName);
                     it.Items.Add(new FolderItem("", rootDirs[i].FullName));
                     item.Items.Add(it);
                  }
               }
               catch
               {
               }
            }
            // Set straight away even for the network cases, so expanding the node again while the
            // worker runs does not queue a second fill.
            item.IsFullyLoaded = true;
         }
      }

      public event EventHandler SelectedFolderChanged;

      /// <summary>
      /// Updates selectedItem before raising SelectedFolderChanged, so handlers already see the new
      /// SelectedFolderPath; the original sender and args are passed through.
      /// </summary>
      private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
      {
         selectedItem = e.NewValue as FolderItem;
         if (SelectedFolderChanged != null)
         {
            SelectedFolderChanged(sender, e);
         }
      }

   }
}
