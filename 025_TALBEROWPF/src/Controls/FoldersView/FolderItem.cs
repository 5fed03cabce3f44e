/*
 * A tree node for a folder browser: each FolderItem holds a display name, a path, a kind and an
 * icon, plus a list of child nodes that is filled on demand. ChildrenLoad fills that list once,
 * either from the file system through DirectoryInfo or, for network nodes, by parsing the text
 * that the "net view" command prints (GetShareComputers for the network root, GetShareFolders for
 * one computer). Each child node is created with one empty placeholder child, so it appears to
 * have children until its own ChildrenLoad clears and refills the list. Changes to selection,
 * expansion, the child list and the working indicator are announced through INotifyPropertyChanged
 * so bound views refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Diagnostics;

namespace TALBERO.WPF.Controls.FoldersView
{
    public class FolderItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts empty; ChildrenLoad clears it before adding real children, which also removes any
        /// placeholder put here by a parent.
        /// </summary>
        private IList<FolderItem> items = new List<FolderItem>();

        /// <summary>
        /// DirectoryType is assigned before Init because GetIconUri reads it to choose the icon.
        /// </summary>
        public FolderItem(string name, string fullPath, DirectoryType directoryType)
        {
            this.DirectoryType = directoryType;
            Init(name, fullPath);
        }

        /// <summary>
        /// Uses the Folder kind, so the node gets the folder icon and ChildrenLoad reads the file
        /// system for it.
        /// </summary>
        public FolderItem(string name, string fullPath)
        {
            this.DirectoryType = DirectoryType.Folder;
            Init(name, fullPath);
        }

        private void Init(string name, string fullPath)
        {
            this.Text = name;
            this.Path = fullPath;
            // The icon is built only here; DirectoryType has a private setter and is set only in
            // the constructors, so the icon never needs to change.
            this.Icon = new BitmapImage(GetIconUri());
            this.IsSelected = false;
            // Starting unloaded makes the first ChildrenLoad call populate the children.
            this.IsFullyLoaded = false;
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        internal void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        #region Fields
        private bool isSelected;
        private bool isExpanded;
        internal bool isWorking;
        private string text;

        #endregion

        public IList<FolderItem> Items
        {
            get
            {
                return items;
            }
            private set
            {
                items = value;
                RaisePropertyChanged("Items");
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // Notifies only on a real change, unlike IsExpanded below.
                if (isSelected != value)
                {
                    isSelected = value;
                    RaisePropertyChanged("IsSelected");
                }
            }
        }

        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }
            set
            {
                // Raises the change even when the value is unchanged.
                isExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        public bool IsFullyLoaded { get; set; }

        public string Path { get; private set; }

        public DirectoryType DirectoryType { get; private set; }

        public string Text
        {
            get
            {
                return text;
            }
            // Unlike the other setters, this one raises no PropertyChanged, so a renamed node
            // would not refresh bound text.
            private set
            {
                text = value;
            }
        }

        public BitmapImage Icon { get; private set; }

        public bool IsWorking
        {
            get
            {
                return isWorking;
            }
            // Only "IsWorkingVisibility" is announced, so bindings to IsWorking itself are not
            // refreshed by this setter.
            internal set
            {
                isWorking = value;
                RaisePropertyChanged("IsWorkingVisibility");
            }
        }

        public Visibility IsWorkingVisibility
        {
            get
            {
                // Hidden keeps the indicator's layout space, whereas Collapsed would remove it.
                if (IsWorking)
                    return Visibility.Visible;
                else
                    return Visibility.Hidden;
            }
        }


        /// <summary>
        /// Assigns an empty list and then the original list back, so "Items" is raised twice and
        /// bindings re-read the same list object. Views then pick up changes made directly to the
        /// list, because a plain List raises no change events itself.
        /// </summary>
        public void RefreshItems()
        {
            IList<FolderItem> items = Items;
            Items = new List<FolderItem>();
            Items = items;
        }

        private Uri GetIconUri()
        {
            string uri = "";
            // Computer and NetComputer share the computer icon, and every kind not listed here
            // falls through to the folder icon.
            if (DirectoryType == DirectoryType.Computer || DirectoryType == DirectoryType.NetComputer)
                uri += "Images/computer.ico";
            else if (DirectoryType == DirectoryType.Desktop)
                uri += "Images/desktop.ico";
            else if (DirectoryType == DirectoryType.Drive)
                uri += "Images/disc.ico";
            else if (DirectoryType == DirectoryType.Net)
                uri += "Images/net.ico";
            else
                uri += "Images/folder.ico";
            // The pack URI points at a resource compiled into the TALBERO.WPF assembly, e.g.
            // "Images/disc.ico" for a drive.
            return new Uri("pack://application:,,,/TALBERO.WPF;component/" + uri, UriKind.Absolute);
        }

        public void ChildrenLoad()
        {
            // Loading happens only once per node; to load again, IsFullyLoaded must be set back to
            // false first.
            if (!IsFullyLoaded)
            {
                Items.Clear();
                if (DirectoryType == DirectoryType.Net)
                    NetChildrenLoad();
                else if (DirectoryType == DirectoryType.NetComputer)
                    NetComputerChildrenLoad();
                else
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(Path);
                    // Any exception from reading the directory, such as denied access or a missing
                    // path, is swallowed. The node then keeps no children and is still marked as
                    // loaded below.
                    try
                    {
                        DirectoryInfo[] directories = dirInfo.GetDirectories();
                        foreach (DirectoryInfo directory in directories)
                        {
                            FolderItem item = new FolderItem(directory.Name, directory.FullName);
                            // Placeholder child with an empty name, so the new node shows as
                            // expandable before it is loaded.
                            item.Items.Add(new FolderItem("", directory.FullName));
                            Items.Add(item);
                        }
                    }
                    catch
                    {
                    }
                }
                // Set even when loading failed, so a failed node is not retried automatically.
                IsFullyLoaded = true;
            }
        }

        private void NetChildrenLoad()
        {
            List<string> computers = GetShareComputers();
            for (int i = 0; i < computers.Count; i++)
            {
                // Removes the backslashes from a name such as "\\PC1", leaving "PC1".
                string name = computers[i].Replace(@"\", "");
                // The path is left empty; NetComputerChildrenLoad later uses Text as the computer
                // name.
                FolderItem item = new FolderItem(name, "", DirectoryType.NetComputer);

                item.Items.Add(new FolderItem("", ""));
                Items.Add(item);
            }
        }

        private void NetComputerChildrenLoad()
        {
            List<string> directories = GetShareFolders(Text);
            foreach (string folder in directories)
            {
                // Builds a UNC path, e.g. Text "SRV" and share "docs" give "\\SRV\docs". Children
                // of that path load through DirectoryInfo like ordinary folders.
                string path = @"\\" + Text + @"\" + folder; 
                FolderItem item = new FolderItem(folder, path);
                item.Items.Add(new FolderItem("", item.Path));
                Items.Add(item);
            }
        }

        internal static List<string> GetShareComputers()
        {
            string oldDir = Environment.CurrentDirectory;
            // The current directory is changed for the length of the command and is restored
            // before the method returns.
            Environment.CurrentDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            List<string> result = new List<string>();
            Process proc = new Process();
            proc.StartInfo.FileName = "cmd";
            proc.StartInfo.Arguments = "/C net view";
            proc.StartInfo.RedirectStandardOutput = true;
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.CreateNoWindow = true;
            if (proc.Start())
            {
                StreamReader stdout = proc.StandardOutput;
                string output = stdout.ReadToEnd();
                proc.Dispose();
                int start = 0;
                int last = 0;
                while (true)
                {
                    // Each match starts at the first backslash of a "\\NAME" entry and ends at the
                    // first space or the end of the line. For "\\PC1   note\n" this gives "\\PC1".
                    start = output.IndexOf('\\', start);
                    if (start == -1)
                        break;
                    last = output.IndexOf('\n', start);
                    int space = output.IndexOf(' ', start);
                    if (space < last)
                        result.Add(output.Substring(start, space - start));
                    else
                        result.Add(output.Substring(start, last - start));
                    // Searching again from the line end means the second backslash of the same
                    // name is not matched a second time.
                    start = last;
                }
            }
            Environment.CurrentDirectory = oldDir;
            return result;
        }

        /// <summary>
        /// Runs "net view" for one computer and returns the first word of each line after the
        /// dashed separator, up to the closing status line. Quotes are stripped from the name so
        /// it stays a single quoted argument.
        /// </summary>
        internal static List<string> GetShareFolders(string computerName)
        {
            string oldDir = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            List<string> result = new List<string>();
            Process proc = new Process();
            proc.StartInfo.FileName = "net";
            // A null name becomes empty, and embedded quotes are removed, e.g. a"b becomes "ab".
            proc.StartInfo.Arguments = "view \"" + (computerName ?? "").Replace("\"", "") + "\"";
            proc.StartInfo.RedirectStandardOutput = true;
            proc.StartInfo.UseShellExecute = false;
            // Code page 866 can be obtained from GetEncoding only after the code-pages provider is
            // registered; the command's output is decoded with it.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            proc.StartInfo.StandardOutputEncoding = Encoding.GetEncoding(866);
            proc.StartInfo.CreateNoWindow = true;
            if (proc.Start())
            {
                StreamReader stdout = proc.StandardOutput;
                string output = stdout.ReadToEnd();
                proc.Dispose();
                int start = 0;
                int last = 0;
                // Empty output gives an empty list, and the current directory is restored on this
                // early return as well.
                if (string.IsNullOrEmpty(output))
                {
                    Environment.CurrentDirectory = oldDir;
                    return result;
                }

                // The last line left after trimming is the command's status sentence, not a share.
                string[] lines = output.TrimEnd().Split(new char[] { '\n' });
                int index = 0;
                // Finds the first line of dashes; the share lines follow it.
                for (; index < lines.Count(); index++)
                {
                    if (lines[index].StartsWith("--"))
                        break;
                }
                // Steps past the separator. If no separator was found, index equals the line count
                // and the method returns an empty list.
                index += 1;
                if (index >= lines.Count())
                {
                    Environment.CurrentDirectory = oldDir;
                    return result;
                }
                for (int j = index; j < lines.Count() - 1; j++)
                {
                    start = 0;
                    // The share name is the text before the first space, e.g. "Docs      Disk"
                    // gives "Docs". Lines with no space (IndexOf returns -1) or lines that start
                    // with a space fail the start < last test and are skipped.
                    last = lines[j].IndexOf(' ', start);
                    if (start < last)
                        result.Add(lines[j].Substring(start, last - start));
                }
            }
            Environment.CurrentDirectory = oldDir;
            return result;
        }
    }
}
