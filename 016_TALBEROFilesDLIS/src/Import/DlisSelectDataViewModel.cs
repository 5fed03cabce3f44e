/*
 * Drives the second of three import steps. It turns each logical file of a DLIS file into a tree
 * of table nodes the user can browse, tracks the selected node, and picks the next step. The
 * constructor builds the tree once, and every node at any depth is subscribed so that selecting it
 * makes it CurrentItem. Each logical file gets an origin table and, only when the matching list
 * has entries, nodes for static data, axes, messages, comments and absent values. Next scans
 * logical files and frames in order and opens the 2D channel step for the first frame with
 * loadable 2D channels.
 */
using System.Collections.Generic;
using System.ComponentModel;
using TALBERO.Base;
using TALBERO.Reading;
using TALBERO.Files.DLIS.Core;
using System.Globalization;

namespace TALBERO.Files.DLIS.Import
{
    public class DlisSelectDataViewModel : SelectUserDataViewModel
    {
        /// <summary>
        /// Backing field for CurrentItem. The setter raises a change notification only when the
        /// reference actually changes.
        /// </summary>
        private FileElementViewModel currentItem;
        public DlisSelectDataViewModel(DataFile dataFile)
            : base(dataFile)
        {
            // dataFile must be a DLISFile, because CreateItems reads its DlisReader directly.
            LogicalFiles = CreateItems(dataFile as DLISFile);
        }

        /// <summary>
        /// Walks the node tree depth-first and attaches OnPropertyChanged to every node, so a
        /// selection anywhere in the tree reaches this view model. Nodes whose Items is null are
        /// treated as leaves.
        /// </summary>
        private void InitPropertyChanged(IList<FileElementViewModel> Items)
        {
            foreach (var item in Items)
            {
                item.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
                if (item.Items != null)
                {
                    InitPropertyChanged(item.Items);
                }
            }
        }

        private IList<FileElementViewModel> CreateItems(DLISFile dlisFile)
        {
            List<FileElementViewModel> res = new List<FileElementViewModel>();

            // Numbering starts at 1, so the nodes are labelled with the file resource followed by
            // 1, 2, 3 and so on.
            int count = 1;
            foreach (LogicalFile logicFile in dlisFile.DlisReader.LogicalFiles)
            {
                string name = DLISResources.File;
                name += count.ToString(CultureInfo.CurrentCulture);
                var file = new InformationElementViewModel(name, logicFile);
                res.Add(file);
                // When the whole file failed its check, each logical file node gets a one-column
                // table with a single error row in place of its own data. Its child nodes are
                // still added by the InformationElementViewModel constructor.
                if (!dlisFile.IsCorrect)
                {
                    file.DataTable = new System.Data.DataTable();
                    file.DataTable.Locale = CultureInfo.CurrentCulture;
                    file.DataTable.Columns.Add(DLISResources.Error, typeof(string));
                    file.DataTable.SetReadOnly();
                    file.DataTable.Rows.Add(new object[] { DLISResources.FileError });
                }

                count += 1;
            }

            // Hooks selection handling over the finished tree, including the children each node
            // built in its constructor.
            InitPropertyChanged(res);
            // Picks an initial CurrentItem: within each logical file, the first static-data node
            // whose first child is a parameter node. The break ends only the inner loop, so with
            // several logical files the match from the last file that has one is kept.
            foreach (FileElementViewModel item in res)
            {
                foreach (var subitem in item.Items)
                {
                    // The Count check guards the [0] index, and the type tests ensure the chosen
                    // item is a parameter node under a static-data node.
                    if (subitem is StaticElementViewModel && subitem.Items.Count > 0 && subitem.Items[0] is ParametrElementViewModel)
                    {
                        CurrentItem = subitem.Items[0];
                        break;

                    }
                }
            }
            return res;
        }

        public override string Title
        {
            // Reads as step 2 of 3, followed by a newline and the loading-information text.
            get { return DLISResources.step + " 2 " + DLISResources.stepFrom + " 3" + '\n' + DLISResources.LoadingInformation; }
        }

        protected override SelectUserDataViewModel Next()
        {
            DLISFile DlisFile = Model as DLISFile;

            // Indices i and j identify the logical file and the frame for the next step. Scanning
            // stops at the first frame whose ExistLoadable2DCanals returns true.
            for (int i = 0; i < DlisFile.DlisReader.LogicalFiles.Count; i++)
            {
                for (int j = 0; j < DlisFile.DlisReader.LogicalFiles[i].Frames.Count; j++)
                {
                    if (DlisFile.DlisReader.LogicalFiles[i].Frames[j].ExistLoadable2DCanals())
                    {
                        return new DlisCanal2DParametersViewModel(DlisFile, i, j);
                    }

                }
            }
            // When no frame has loadable 2D channels, the result is null.
            return null;
        }

        public FileElementViewModel CurrentItem
        {
            get
            {
                return currentItem;
            }
            set
            {

                if (currentItem != value)
                {
                    currentItem = value;
                    RaisePropertyChanged(() => CurrentItem);
                }
            }
        }

        public IList<FileElementViewModel> LogicalFiles { get; private set; }

        /// <summary>
        /// Reacts to any property change on a node, but only a node that reports IsSelected true
        /// becomes CurrentItem; deselection events leave it unchanged.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FileElementViewModel item = sender as FileElementViewModel;
            if (item != null && item.IsSelected)
            {
                CurrentItem = item;
            }
        }
    }

    /// <summary>
    /// Node for one logical file. Its children are added in a fixed order: origin first, then
    /// static data, axes, messages, comments and absent values, each skipped when its list is
    /// empty.
    /// </summary>
    class InformationElementViewModel : TableElementViewModel
    {
        public InformationElementViewModel(string name, LogicalFile logicalFile)
            : base(name)
        {
            // The origin node is always added, even when the logical file has no origins; its
            // table then holds only the label column.
            var origin = new OriginElementViewModel(DLISResources.ORIGIN, logicalFile);
            Items.Add(origin);

            if (logicalFile.PARAMETER.Count > 0)
            {
                var parametr = new StaticElementViewModel(DLISResources.StaticData, logicalFile);
                Items.Add(parametr);
            }

            if (logicalFile.AXIS.Count > 0)
            {
                var axis = new AxisElementViewModel(DLISResources.Axis, logicalFile);
                Items.Add(axis);
            }

            if (logicalFile.Message.Count > 0)
            {
                var message = new MessageElementViewModel(DLISResources.Messages, logicalFile);
                Items.Add(message);
            }

            if (logicalFile.Comments.Count > 0)
            {
                var comments = new CommentElementViewModel(DLISResources.Comments, logicalFile);
                Items.Add(comments);
            }

            if (logicalFile.AbsentValues.Count > 0)
            {
                // This node's caption is a literal rather than a resource string.
                var absentValues = new AbsentElementViewModel("Null value", logicalFile);
                Items.Add(absentValues);
            }

        }

    }

    /// <summary>
    /// Shows all origin records of a logical file side by side. The first column holds field
    /// labels, and each origin gets its own column named by its Name.
    /// </summary>
    class OriginElementViewModel : TableElementViewModel
    {
        public OriginElementViewModel(string name, LogicalFile logicalFile)
            : base(name)
        {
            DataTable = new System.Data.DataTable();
            DataTable.Locale = CultureInfo.CurrentCulture;
            DataTable.Columns.Add(DLISResources.Parameters, typeof(string));
            foreach (ORIGIN item in logicalFile.Origins)
            {
                // Column names come from the origins, so two origins with the same Name make
                // Columns.Add throw DuplicateNameException.
                DataTable.Columns.Add(item.Name, typeof(string));
            }
            DataTable.SetReadOnly();
            FillTable(DataTable, logicalFile.Origins);
        }

        /// <summary>
        /// Adds one row per field, 17 in all, filling cell i + 1 from origin i. With two origins
        /// the table is 3 columns by 17 rows, and every row follows the same label-then-values
        /// pattern.
        /// </summary>
        private static void FillTable(System.Data.DataTable Table, IList<ORIGIN> Origins)
        {

            var row = Table.NewRow();
            row[0] = DlisIdentifierResource.FILEID;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].FILEID;

            }
            Table.Rows.Add(row);

            row = Table.NewRow();
            row[0] = DlisIdentifierResource.FILESETNAME;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].FILESETNAME;

            }
            Table.Rows.Add(row);

            row = Table.NewRow();
            row[0] = DlisIdentifierResource.FILESETNUMBER;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].FILESETNUMBER;

            }
            Table.Rows.Add(row);

            row = Table.NewRow();
            row[0] = DlisIdentifierResource.FILENUMBER;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].FILENUMBER;

            }
            Table.Rows.Add(row);

            row = Table.NewRow();
            row[0] = DlisIdentifierResource.FILETYPE;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].FILETYPE;

            }
            Table.Rows.Add(row);


            row = Table.NewRow();
            row[0] = DlisIdentifierResource.PRODUCT;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].PRODUCT;

            }
            Table.Rows.Add(row);

            row = Table.NewRow();
            row[0] = DlisIdentifierResource.VERSION;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].VERSION;

            }
            Table.Rows.Add(row);

            row = Table.NewRow();
            row[0] = DlisIdentifierResource.PROGRAMS;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].PROGRAMS;

            }
            Table.Rows.Add(row);

            row = Table.NewRow();
            row[0] = DlisIdentifierResource.CREATIONTIME;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].Crationtime;

            }
            Table.Rows.Add(row);

            row = Table.NewRow();
            row[0] = DlisIdentifierResource.ORDERNUMBER;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].ORDERNUMBER;
            }
            Table.Rows.Add(row);

            row = Table.NewRow();
            row[0] = DlisIdentifierResource.WELLNAME;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].WELLNAME;
            }
            Table.Rows.Add(row);

            row = Table.NewRow();
            row[0] = DlisIdentifierResource.FIELDNAME;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].FieldName;

            }
            Table.Rows.Add(row);

            row = Table.NewRow();
            row[0] = DlisIdentifierResource.PRODUCERCODE;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].PRODUCERCODE;
            }
            Table.Rows.Add(row);

            row = Table.NewRow();
            row[0] = DlisIdentifierResource.PRODUCERNAME;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].PRODUCERNAME;
            }
            Table.Rows.Add(row);

            row = Table.NewRow();
            row[0] = DlisIdentifierResource.COMPANY;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].COMPANY;
            }
            Table.Rows.Add(row);

            row = Table.NewRow();
            row[0] = DlisIdentifierResource.NAMESPACENAME;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].NAMESPACENAME;
            }
            Table.Rows.Add(row);

            row = Table.NewRow();
            row[0] = DlisIdentifierResource.NAMESPACEVERSION;
            for (int i = 0; i < Origins.Count; i++)
            {
                row[i + 1] = Origins[i].NAMESPACEVERSION;
            }
            Table.Rows.Add(row);
        }

    }

    /// <summary>
    /// Lists each axis of a logical file as one row of name, coordinates, spacing and ID.
    /// </summary>
    class AxisElementViewModel : TableElementViewModel
    {
        public AxisElementViewModel(string name, LogicalFile logicalFile)
            : base(name)
        {
            DataTable = new System.Data.DataTable();
            DataTable.Locale = CultureInfo.CurrentCulture;
            DataTable.Columns.Add(DLISResources.Name, typeof(string));
            DataTable.Columns.Add(DLISResources.Coordinates, typeof(string));
            DataTable.Columns.Add(DLISResources.Spacing, typeof(string));
            DataTable.Columns.Add(IdentifierResource.ID, typeof(string));
            string coord;
            string spacing;
            foreach (var item in logicalFile.AXIS)
            {
                // Units are appended after a space only when present, so coordinates 0.5 with
                // units m read "0.5 m", and without units just "0.5".
                if (!string.IsNullOrEmpty(item.CoordinatesUnits))
                {
                    coord = " " + item.CoordinatesUnits;
                }
                else
                {
                    coord = "";
                }

                if (!string.IsNullOrEmpty(item.SpacingUnits))
                {
                    spacing = " " + item.SpacingUnits;
                }
                else
                {
                    spacing = "";
                }

                // COORDINATES and SPACING are joined to the unit suffix by string concatenation,
                // so whatever their type, the cell holds their string form.
                DataTable.Rows.Add(new object[] { item.Name, item.COORDINATES + coord, item.SPACING + spacing, item.ID });
            }

            DataTable.SetReadOnly();
        }

    }
}
