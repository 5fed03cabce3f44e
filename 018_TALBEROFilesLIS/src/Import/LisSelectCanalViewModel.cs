/*
 * First wizard step, 1 of 3. It shows a LIS file as a tree with one node per logical file holding
 * its header table. Below that is a data-specifications node, and a node for each specification
 * that has a data block. Each specification node holds a specification table and a channel-set
 * node. Every node's PropertyChanged goes to one handler, which makes the selected node
 * CurrentItem. The channel-set node writes Load edits back to each data spec's Loadable and
 * depth-channel choices back to the specification. Next hands the same file to
 * LisSelectDataViewModel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

using TALBERO.Base;
using TALBERO.Data;
using TALBERO.Reading;
using TALBERO.Data.View;
using System.Globalization;

namespace TALBERO.Files.LIS.Import
{
	[FirstStep]
	public class LisSelectCanalViewModel : SelectUserDataViewModel
	{
		public LisSelectCanalViewModel(DataFile dataFile)
			: base(dataFile)
		{
			LogicalFiles = CreateItems(dataFile as LISFile);
		}

        private IList<FileElementViewModel> CreateItems(LISFile lisFile)
        {
            List<FileElementViewModel> rootItems = new List<FileElementViewModel>();
            // Numbering starts at 1 and is appended directly to the File resource text, so the
            // third logical file is named that text followed by "3".
            int logicalFileIndex = 1;
            foreach (LogicalFile logicalFile in lisFile.LogicalFileSet)
            {
                string format = LISResources.File;
                format += logicalFileIndex.ToString(CultureInfo.CurrentCulture);
                TableElementViewModel tableElement = new TableElementViewModel(format);
                
                rootItems.Add(tableElement);
                tableElement.PropertyChanged += OnPropertyChanged;
                CreateLogicalFileTreeViewItem(tableElement, logicalFile);
                logicalFileIndex++;
            }
            return rootItems;
        }

        private void CreateLogicalFileTreeViewItem(TableElementViewModel item, LogicalFile logicalFile)
        {
            // Two-column parameter/value table of header fields, shown read-only.
            DataTable table = new DataTable(item.Name);
            table.Columns.Add(LISResources.Parameter, typeof(string));
            table.Columns.Add(LISResources.Value, typeof(string));

            // A logical file without a file header record (128) shows empty header values.
            table.Rows.Add(LISResources.FileType, ConvertToString(logicalFile.Header?.FileType));
            table.Rows.Add(LISResources.FileName, logicalFile.Header?.FileName);
            table.Rows.Add(LISResources.Date, logicalFile.Header?.Date);
            table.Locale = CultureInfo.CurrentCulture;
            table.SetReadOnly();
            item.DataTable = table;
            // Each logical-file node gets exactly one child, which is the data-specifications
            // node.
            item.Items.Add(CreateDataSpecificationSetNode(logicalFile.SpecificationSet));
        }

        private FileElementViewModel CreateDataSpecificationSetNode(IList<LRSpecification> specificationSet)
        {
            FileElementViewModel logicalFileProp = new FileElementViewModel(LISResources.DataSpecifications);
            logicalFileProp.PropertyChanged += OnPropertyChanged;
            // The counter only advances for specifications with a data block. Specifications
            // shaped [data, none, data] therefore become DataBlock1 and DataBlock2, and the middle
            // one gets no node.
            uint index = 1;
            string format;
            foreach (LRSpecification dataSpec in specificationSet)
            {
                if (dataSpec.DataBlockExist)
                {
                    format = LISResources.DataBlock;
                    format += index.ToString(CultureInfo.CurrentCulture);
                    logicalFileProp.Items.Add(CreateDataSpecificationNode(format, dataSpec));
                    index++;
                }
            }
            return logicalFileProp;
        }

        private FileElementViewModel CreateDataSpecificationNode(string name, LRSpecification dataSpecification)
        {
            FileElementViewModel dataspecProp = new FileElementViewModel(name);
            dataspecProp.PropertyChanged += OnPropertyChanged;

            TableElementViewModel tabl = new TableElementViewModel(LISResources.Specification);
            tabl.PropertyChanged += OnPropertyChanged;

            DataTable table1 = new DataTable(name);
            table1.Columns.Add(LISResources.Parameter, typeof(string));
            table1.Columns.Add(LISResources.Value, typeof(string));
            table1.Rows.Add(LISResources.DepthOneOnRecord, ConvertExt.ToString(dataSpecification.DepthOneOnRecord));
            table1.Rows.Add(LISResources.DepthUnit, dataSpecification.DepthUnitString);
            table1.Rows.Add(LISResources.Direction, ConvertToString(dataSpecification.Direction));
            // A NaN undefined value leaves that row out, so the table has three or four rows.
            if (!float.IsNaN(dataSpecification.UndefineValue))
                table1.Rows.Add(LISResources.UndefineValue, Convert.ToString(dataSpecification.UndefineValue, CultureInfo.CurrentCulture));
            table1.Locale = CultureInfo.CurrentCulture;
            table1.SetReadOnly();
            tabl.DataTable = table1;
            dataspecProp.Items.Add(tabl);
            dataspecProp.Items.Add(CreateCanalSetNode(dataSpecification));
            return dataspecProp;
        }

        private LisCanalSetItemViewModel CreateCanalSetNode(LRSpecification dataSpecification)
        {
            var item = new LisCanalSetItemViewModel(dataSpecification);
            item.PropertyChanged += OnPropertyChanged;
            // The handler is attached before IsSelected is set. The first channel set created
            // while nothing is current is selected, and any change notification from that reaches
            // OnPropertyChanged.
            if (CurrentItem == null)
                item.IsSelected = true;
            return item;
        }

		public override string Title
		{
			get { return LISResources.step + ' ' + 1 + ' ' + LISResources.stepFrom + ' ' + 3+'\n' + LISResources.SelectingCanals; }
		}

		protected override SelectUserDataViewModel Next()
		{
            LISFile lisFile = Model as LISFile;
            return new LisSelectDataViewModel(lisFile);
		}
		public FileElementViewModel CurrentItem
		{
			// Raises a change notification only when a different node is assigned.
			get { return currentItem; }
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

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A node becomes current whenever it raises a property change while selected.
			// Deselecting a node never clears CurrentItem.
			FileElementViewModel item = sender as FileElementViewModel;
			if (item != null && item.IsSelected)
				CurrentItem = item;
		}

		private static string ConvertToString(RecordDirection recordDirection)
		{
			// Only Up and Down have their own text; every other direction shows the Undefine text.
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

		private static string ConvertToString(string fileType)
		{
			// Two-letter file-type codes map to resource texts. An unknown code, or a null one
			// from a missing header, falls to default and yields an empty string.
			switch (fileType)
			{
				case "LL":
					return LISResources.Mark;
				case "LO":
					return LISResources.Logging;
				case "CA":
					return LISResources.Calibration;
				case "SE":
					return LISResources.Setting;
				case "DE":
					return LISResources.Definition;
				case "BL":
					return LISResources.Blank;
				default:
					return string.Empty;
			}
		}

		private FileElementViewModel currentItem;

	}

    /// <summary>
    /// Holds one table row per loadable data spec, with Canals built in the same order. Row index
    /// and Canals index therefore always refer to the same channel, and OnRowChanged relies on
    /// that.
    /// </summary>
    public class LisCanalSetItemViewModel : TableElementViewModel
    {
        private DataSpecViewModel depthCanal;
        private LRSpecification dataSpecification;

        internal LisCanalSetItemViewModel(LRSpecification dataSpecification)
            : base(LISResources.Canals)
        {
            this.dataSpecification = dataSpecification;
            Canals = new List<DataSpecViewModel>();

            var dataTable = new DataTable();
            dataTable.Locale = System.Globalization.CultureInfo.CurrentCulture;
            dataTable.Columns.Add(LISResources.Load, typeof(Boolean));
            dataTable.Columns.Add(LISResources.Mnemonica, typeof(String));
            dataTable.Columns.Add(LISResources.Units, typeof(String));
            dataTable.Columns.Add(LISResources.SampleCount, typeof(Byte));
            dataTable.Columns.Add(LISResources.Size, typeof(Int32));
            foreach (var elem in dataSpecification.DataSpecSet)
            {
                if (elem.CanLoadable)
                {
                    dataTable.Rows.Add(elem.Loadable, elem.Mnemonics, elem.Units, elem.SampleCount, elem.Count);
                    this.Canals.Add(new DataSpecViewModel(elem));
                    // The depth channel view model is set only if the specification's current
                    // depth channel is among the loadable specs; otherwise it stays null.
                    if (elem == this.dataSpecification.DepthCanal)
                        this.depthCanal = this.Canals.Last();
                }
            }
            // The whole table is made read-only and then only the Load column is reopened.
            // RowChanged is attached after all rows are added, so filling the table writes nothing
            // back.
            dataTable.SetReadOnly();
            dataTable.RowChanged += OnRowChanged;
            dataTable.Columns[0].ReadOnly = false;
            DataTable = dataTable;
        }

        void OnRowChanged(object sender, DataRowChangeEventArgs e)
        {
            // The edited row's index selects the matching Canals entry, and its Load value is
            // copied into that data spec's Loadable.
            Canals[DataTable.Rows.IndexOf(e.Row)].DataSpec.Loadable = (Boolean)e.Row[LISResources.Load];
        }

        public IList<DataSpecViewModel> Canals { get; private set; }

        public DataSpecViewModel DepthCanal
        {
            get
            {
                return depthCanal;
            }
            // A new choice is written through to the specification's DepthCanal, and null clears
            // it there as well.
            set
            {
                if (value != depthCanal)
                {
                    depthCanal = value;
                    if (value != null)
                    {
                        dataSpecification.DepthCanal = value.DataSpec;
                    }
                    else
                        dataSpecification.DepthCanal = null;
                }
            }
        }

        public bool EnableSelectDepthCanal
        {
            get
            {
                // A depth channel can be chosen only when the specification does not record one
                // depth per record.
                return !dataSpecification.DepthOneOnRecord;
            }
        }
    }

    public class DataSpecViewModel
    {
        internal DataSpecViewModel(DataSpec dataSpec)
        {
            DataSpec = dataSpec;
        }

        internal DataSpec DataSpec { get; private set; }

        public override string ToString()
        {
            // Returns the wrapped data spec's mnemonics as the display text.
            return DataSpec.Mnemonics;
        }
    }
}
