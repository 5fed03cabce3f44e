/*
 * An import wizard page that turns a parsed LISFile into a browsable tree of view models. Each
 * logical file becomes a node with a 1-based name and a header table, holding an Information node
 * with one child per information record. Those children hold table elements and, when present, a
 * parameter set. Every node's PropertyChanged feeds OnPropertyChanged, which makes the last
 * selected node CurrentItem. Next looks for the first specification with loadable 2D channels and
 * opens the 2D parameter step for it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TALBERO.Base;
using TALBERO.Reading;

namespace TALBERO.Files.LIS.Import
{
    public class LisSelectDataViewModel : SelectUserDataViewModel
    {
        private FileElementViewModel currentItem;

        /// <summary>
        /// The data file is expected to be a LISFile; the tree is built once here.
        /// </summary>
        public LisSelectDataViewModel(DataFile dataFile) : base(dataFile)
        {
            this.LogicalFiles = this.CreateItems(dataFile as LISFile);
        }

        private IList<FileElementViewModel> CreateItems(LISFile lisFile)
        {
            List<FileElementViewModel> items = new List<FileElementViewModel>();
            // Names append a 1-based counter to a resource prefix, so the first logical file gets
            // the prefix plus "1".
            Int32 count = 1;
            foreach (LogicalFile logicalFile in lisFile.LogicalFileSet)
            {
                String name = LISResources.File + count.ToString(System.Globalization.CultureInfo.CurrentCulture);
                TableElementViewModel item = new TableElementViewModel(name);
                items.Add(item);
                // Subscribing each node means that selecting any node updates CurrentItem.
                item.PropertyChanged += this.OnPropertyChanged;
                this.CreateLogicalFileTreeViewItem(item, logicalFile);
                count++;
            }
            return items;
        }

        private void CreateLogicalFileTreeViewItem(TableElementViewModel item, LogicalFile logicalFile)
        {
            // Two-column parameter/value table showing the logical file header.
            DataTable table = new DataTable();
            table.Locale = System.Globalization.CultureInfo.CurrentCulture;
            table.Columns.Add(LISResources.Parameter, typeof(String));
            table.Columns.Add(LISResources.Value, typeof(String));
            table.SetReadOnly();
            // A logical file without a file header record (128) shows empty header values.
            table.Rows.Add(new Object[] { LISResources.FileType, ConvertToString(logicalFile.Header?.FileType) });
            table.Rows.Add(new Object[] { LISResources.FileName, logicalFile.Header?.FileName });
            table.Rows.Add(new Object[] { LISResources.Date, logicalFile.Header?.Date });

            item.DataTable = table;
            // One selection model per logical file, built from the file's parameters and the LIS
            // extensions and shared by every parameter element beneath it.
            Reading.ParametersLoad.ParamsViewModel selectedParametrs = new Reading.ParametersLoad.ParamsViewModel
                (logicalFile.Parameters, LisIdentifierResource.Extensions);
            item.Items.Add(this.CreateInformationNode(logicalFile.InformationSet, selectedParametrs));
        }

        private FileElementViewModel CreateInformationNode(IList<LRInformation> informationSet,
            Reading.ParametersLoad.ParamsViewModel selectedParametrs)
        {
            FileElementViewModel item = new FileElementViewModel(LISResources.Information);
            item.PropertyChanged += this.OnPropertyChanged;
            Int32 count = 1;
            foreach (LRInformation information in informationSet)
            {
                String name = LISResources.InformationBlock + count.ToString(System.Globalization.CultureInfo.CurrentCulture);
                item.Items.Add(this.CreateInformationBlockNode(name, information, selectedParametrs));
                count++;
            }
            return item;
        }

        private FileElementViewModel CreateInformationBlockNode(String name, LRInformation information,
            Reading.ParametersLoad.ParamsViewModel selectedParametrs)
        {
            FileElementViewModel item = new FileElementViewModel(name);
            item.PropertyChanged += this.OnPropertyChanged;
            foreach (InformationTable informationTable in information.TableSet)
            {
                item.Items.Add(this.CreateInformationTable(informationTable, selectedParametrs));
            }

            // Tables are always added, but the parameter set node only when the record has
            // components, so an empty record shows no empty parameter table.
            if (information.ComponentSet.Count > 0)
            {
                item.Items.Add(this.CreateInformationParameters(information.ComponentSet, selectedParametrs));
            }
            return item;
        }

        private Reading.ParametersLoad.ElementViewModel CreateInformationParameters(List<InformationComponent> componentSet,
            Reading.ParametersLoad.ParamsViewModel selectedParametrs)
        {
            Reading.ParametersLoad.ElementViewModel item = new Reading.ParametersLoad.ElementViewModel(
                LISResources.ParameterSet, selectedParametrs);
            item.PropertyChanged += this.OnPropertyChanged;
            Reading.ParametersLoad.TableViewModel table = new Reading.ParametersLoad.TableViewModel(item.Name);
            // The three columns are tagged with the ID, units and value kinds; each component then
            // becomes one row in that column order.
            table.Columns.Add(LISResources.Mnemonica, LisIdentifierResource.Mnemonica, Reading.ParametersLoad.ColumnKind.ID);
            table.Columns.Add(LISResources.Units, LisIdentifierResource.Units, Reading.ParametersLoad.ColumnKind.Units);
            table.Columns.Add(LISResources.Value, LisIdentifierResource.Value, Reading.ParametersLoad.ColumnKind.Value);
            foreach (InformationComponent component in componentSet)
            {
                table.AddRow(new Object[] { component.Mnemonics, component.Units, component.Data });
            }
            item.InfoTable = table;
            return item;
        }

        private Reading.ParametersLoad.ElementViewModel CreateInformationTable(InformationTable table,
            Reading.ParametersLoad.ParamsViewModel selectedParametrs)
        {
            Reading.ParametersLoad.ElementViewModel item = new Reading.ParametersLoad.ElementViewModel(table.Header, selectedParametrs);
            item.PropertyChanged += this.OnPropertyChanged;
            Reading.ParametersLoad.TableViewModel newTable = new Reading.ParametersLoad.TableViewModel(item.Name);
            // One column per mnemonic, in the table's own order.
            foreach (String mnemonics in table.MnemonicsSet)
            {
                newTable.Columns.Add(mnemonics);
            }
            // MNEM and VALU serve as ID and value columns for every information table; a table
            // named CONS also gets TUNI as units and DESC as description columns.
            newTable.Columns.IdColumn = "MNEM";
            newTable.Columns.ValueColumn = "VALU";
            if (newTable.TableName == "CONS")
            {
                newTable.Columns.UnitsColumn = "TUNI";
                newTable.Columns.DescriptionColumn = "DESC";
            }

            // Rows are created first so the column-by-column fill below can address any row index,
            // e.g. RowCount 3 adds three empty rows, then each column writes rows 0, 1 and 2.
            for (Int32 i = 0; i < Convert.ToInt32(table.RowCount); i++)
            {
                newTable.AddRow();
            }

            foreach (String mnemonics in table.MnemonicsSet)
            {
                System.Collections.Specialized.StringCollection column = table[mnemonics];
                Int32 row = 0;
                foreach (String cell in column)
                {
                    newTable.FillCell(row, mnemonics, cell);
                    row++;
                }
            }

            item.InfoTable = newTable;
            return item;
        }

        public FileElementViewModel CurrentItem
        {
            get => this.currentItem;
            set
            {
                // Notifies only when the reference actually changes.
                if (this.currentItem != value)
                {
                    this.currentItem = value;
                    this.RaisePropertyChanged(() => CurrentItem);
                }
            }
        }

        public IList<FileElementViewModel> LogicalFiles { get; private set; }

        public override string Title
        {
            get
            {
                // Two-line title: the step text with the numbers 2 and 3, then the
                // loading-information caption.
                return LISResources.step + " 2 " + LISResources.stepFrom + " 3"
                    + '\n' + LISResources.LoadingInformation;
            }
        }

        /// <summary>
        /// Scans logical files and their specifications in order, stops at the first with loadable
        /// 2D channels and passes both indexes to the next page; returns null when none has any.
        /// </summary>
        protected override SelectUserDataViewModel Next()
        {
            LISFile lisFile = this.Model as LISFile;
            for (Int32 i = 0; i < lisFile.LogicalFileSet.Count; i++)
            {
                for (Int32 ii = 0; ii < lisFile.LogicalFileSet[i].SpecificationSet.Count; ii++)
                {
                    if (lisFile.LogicalFileSet[i].SpecificationSet[ii].ExistLoadable2DCanals())
                    {
                        return new LisCanal2DParametersViewModel(lisFile, i, ii);
                    }
                }
            }

            return null;
        }

        private void OnPropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change from a selected node makes it current; deselecting a node does
            // not clear CurrentItem, and senders of other types are ignored.
            FileElementViewModel itemViewModel = sender as FileElementViewModel;
            if (itemViewModel != null)
            {
                if (itemViewModel.IsSelected)
                {
                    this.CurrentItem = itemViewModel;
                }
            }
        }

        private static String ConvertToString(RecordDirection recordDirection)
        {
            // Any direction other than Up or Down falls back to the Undefine text.
            switch (recordDirection)
            {
                case RecordDirection.Up:
                    return LISResources.Up;
                case RecordDirection.Down:
                    return LISResources.Down;
                default:
                    return LISResources.Undefine;
            }
        }

        private static String ConvertToString(String fileType)
        {
            // Maps two-letter file type codes to display text; any other code, including null,
            // gives an empty string.
            if (fileType == "LL")
                return LISResources.Mark;
            else if (fileType == "LO")
                return LISResources.Logging;
            else if (fileType == "CA")
                return LISResources.Calibration;
            else if (fileType == "SE")
                return LISResources.Setting;
            else if (fileType == "DE")
                return LISResources.Definition;
            else if (fileType == "BL")
                return LISResources.Blank;
            else
                return String.Empty;
        }
    }
}
