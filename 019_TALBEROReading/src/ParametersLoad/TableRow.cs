/*
 * Represents one row of a parameters table, holding raw cell values and a parameter built from
 * them. The row reads its name, value, units and description from the cells marked by the parent
 * table's columns, unless an explicit value was stored on its parameter. Checking the row
 * registers it in the table's selected parameters and sends later edits to the linked parameter
 * view model instead of the row's own parameter. Property change notifications keep bound views in
 * step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TALBERO.Reading.ParametersLoad
{
    public class TableRow : INotifyPropertyChanged
    {
        internal TableRow(TableViewModel parentTable)
        {
            Init(parentTable);
        }
        internal TableRow(TableViewModel parentTable, string id)
        {
            Init(parentTable);
            // An id given here takes priority over the mnemonic cell in Identifier.
            identifier = id;
        }

        /// <summary>
        /// Creates one empty-string cell per column that exists at this moment, so cell positions
        /// line up with column indexes; the cell count is not adjusted later.
        /// </summary>
        private void Init(TableViewModel parentTable)
        {
            ParentTable = parentTable;
            for (int i = 0; i < parentTable.Columns.Count; i++)
            {
                cells.Add(string.Empty);
            }

            Parameter = new DataFileParametersItem();
        }

        public TableViewModel ParentTable { get; private set; }

        private string identifier;
        public string Identifier
        {
            get
            {
                if (!string.IsNullOrEmpty(identifier))
                {
                    return identifier;
                }
                return GetMnemonic();
            }
        }

        private IList<object> cells = new List<object>();
        public IList<object> Cells { get { return cells; } }

        public TableListColumns Columns { get { return ParentTable.Columns; } }

        internal DataFileParametersItem Parameter { get; private set; }
        internal ParameterViewModel ParameterViewModel { get; set; }
        public string ParameterName
        {
            get
            {
                // Falls back to the mnemonic cell when no name is stored, so an empty
                // Parameter.Name with an id cell holding X returns X.
                if (!string.IsNullOrEmpty(Parameter.Name))
                {
                    return Parameter.Name;
                }
                return GetMnemonic();
            }
            set
            {
                // A checked row writes edits to its ParameterViewModel, which must be set by then,
                // and an unchecked row writes to its own Parameter.
                if (IsChecked)
                {
                    ParameterViewModel.Name = value;
                }
                else
                {
                    Parameter.Name = value;
                }
                RaisePropertyChanged("ParameterName");
            }
        }
        public string  ParameterValue
        {
            get
            {
                if (!string.IsNullOrEmpty(Parameter.Value))
                {
                    return Parameter.Value;
                }
                return GetValue();
            }
            set
            {
                if (IsChecked)
                {
                    ParameterViewModel.Value = value;
                }
                else
                {
                    Parameter.Value = value;
                }
                RaisePropertyChanged("ParameterValue");
            }
        }
        public string  ParameterUnits
        {

            get
            {
                if (!string.IsNullOrEmpty(Parameter.Units))
                {
                    return Parameter.Units;
                }
                return GetUnits();
            }
            set
            {
                if (IsChecked)
                {
                    ParameterViewModel.Units = value;
                }
                else
                {
                    Parameter.Units = value;
                }
                RaisePropertyChanged("ParameterUnits");
            }
        }
        public string  ParameterDescription
        {

            get
            {
                if (!string.IsNullOrEmpty(Parameter.Description))
                {
                    return Parameter.Description;
                }
                return GetDescription();
            }
            set
            {
                if (IsChecked)
                {
                    ParameterViewModel.Description = value;
                }
                else
                {
                    Parameter.Description = value;
                }
                RaisePropertyChanged("ParameterDescription");
            }
        }

        internal bool isChecked;
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }

            set
            {
                // Setting the same value again does nothing, so the row is never added to the
                // selection twice.
                if (isChecked != value)
                {
                    if (value)
                    {
                        // The selection list is updated before isChecked changes; afterwards the
                        // parameter properties are re-announced and the table's buttons refreshed.
                        ParentTable.SelectedParameters.Add(this);
                    }
                    else
                    {
                        ParentTable.SelectedParameters.RemoveByRow(this);
                    }
                    isChecked = value;
                    RefreshParameter();
                    RaisePropertyChanged("IsChecked");
                    ParentTable.SelectedParameters.RefreshButtons();
                }
            }
        }

        public string GetMnemonic()
        {
            if (string.IsNullOrEmpty(Columns.IdColumn))
            {
                return "";
            }
            // Resolves the column identifier to a cell index; an unset column or an unknown
            // identifier (-1) gives an empty string rather than an error.
            int index = Columns.IdentifierToIndex(Columns.IdColumn);
            if (index == -1)
            {
                return "";
            }
            return cells[index].ToString();
        }

        public string GetValue()
        {
            if (string.IsNullOrEmpty(Columns.ValueColumn))
            {
                return "";
            }
            // Same lookup as GetMnemonic, but for the value column.
            int index = Columns.IdentifierToIndex(Columns.ValueColumn);
            if (index == -1)
            {
                return "";
            }
            return cells[index].ToString();
        }

        public string GetUnits()
        {
            // Same lookup for the units column; GetDescription below repeats it for the
            // description column.
            if (string.IsNullOrEmpty(Columns.UnitsColumn))
            {
                return "";
            }
            int index = Columns.IdentifierToIndex(Columns.UnitsColumn);
            if (index == -1)
            {
                return "";
            }
            return cells[index].ToString();
        }

        public string GetDescription()
        {
            if (string.IsNullOrEmpty(Columns.DescriptionColumn))
            {
                return "";
            }
            int index = Columns.IdentifierToIndex(Columns.DescriptionColumn);
            if (index == -1)
            {
                return "";
            }
            return cells[index].ToString();
        }

        internal void UpdateParameter()
        {
            if (IsChecked)
            {
                // A checked row refreshes its view model, while an unchecked row overwrites its
                // stored parameter with the current cell values, dropping earlier edits.
                ParameterViewModel.Refresh();
            }
            else
            {
                Parameter.Name = GetMnemonic();
                Parameter.Value = GetValue();
                Parameter.Units = GetUnits();
                Parameter.Description = GetDescription();
            }
        }

        public bool Fill(params object[] items)
        {
            // Fills cells from the start, and null or more items than cells returns false with
            // nothing changed. For example, 2 items into 4 cells set cells 0 and 1 and leave cells
            // 2 and 3 as they were.
            if(items == null || cells.Count < items.Count())
            {
                return false;
            }
            for (int i = 0; i < items.Count(); i++)
            {
                cells[i] = items[i];
            }
            return true;
        }

        internal void RefreshParameter()
        {
            // Tells bound views that the shown name, units and description may now come from a
            // different source after the check state changed.
            RaisePropertyChanged("ParameterName");
            RaisePropertyChanged("ParameterUnits");
            RaisePropertyChanged("ParameterDescription");
        }


        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            // Checks for subscribers before raising, so a row with no listeners does not throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }

}
