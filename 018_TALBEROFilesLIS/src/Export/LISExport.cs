/*
 * Holds the LIS export page state as a list of export tables, with the fixed table built from
 * LisIdentifierResource.CONS placed first by Initialize and again by ClearTables. A table stores
 * no rows of its own: its Rows are recomputed from the page's Parameters on each read, taking the
 * checked parameters whose Table equals the table's name, so checking a parameter or renaming a
 * table is what moves rows between tables. Saving a template copies every table and its checked
 * rows into the selected template; applying one unchecks all parameters and rebuilds tables from
 * the template rows that match by parameter name. TransferData flattens all rows into
 * LisExportParameter objects for the export process, and CheckedChanged on each parameter
 * refreshes the computed UnselectedParameters and Tables bindings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.Win32;

using TALBERO.Tmpl.Templates;
using TALBERO.Tmpl.Templates.Parameters;

using TALBERO.Writing;
using TALBERO.Writing.ParametersExport;

namespace TALBERO.Files.LIS.Export
{
    public class LisTemplatePageViewModel : TemplatePageViewModel
    {
        /// <summary>
        /// The fixed table; with IsNotFixed false it cannot be deleted by DelTable, cannot enter
        /// name editing, and ignores column-name changes, so it keeps the defaults MNEM, VALU, TUNI
        /// and DESC.
        /// </summary>
        private LisExportTableViewModel Cons;
        /// <summary>
        /// Index into Tables of the selected table; setting it to Tables.Count is how the view asks
        /// for a new table.
        /// </summary>
        private int currentTableIndex;
        /// <summary>
        /// Mirrors the last value set through any table's IsCanUnchecked.
        /// </summary>
        private bool isCanUnchecked;

        private IList<LisExportTableViewModel> tables = new List<LisExportTableViewModel>();

        public LisTemplatePageViewModel(ExportProcess process) 
            : base(process, LisIdentifierResource.Extensions)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Built with the parent so its name is checked by CheckName, which passes on the still
            // empty list; IsNotFixed is cleared afterwards because this constructor sets it to
            // true.
            Cons = new LisExportTableViewModel(LisIdentifierResource.CONS, this);
            Cons.IsNotFixed = false;
            tables.Add(Cons);

            // On a fresh instance the field is already 0, so the setter returns at once without
            // raising a change.
            CurrentTableIndex = 0;
            foreach (var parameter in Parameters)
            {
                // Rows and UnselectedParameters are computed from IsChecked, so any check change
                // has to re-announce both.
                parameter.CheckedChanged += OnParameterChanged;
            }
        }

        protected override void TransferData()
        {           
            // Each table's Rows holds only checked parameters assigned to that table, so only
            // those are exported, grouped by table in list order. Column names and the table name
            // have trailing spaces cut, matching what OnTemplateSaved stores.
            var exportedParameters = Process.ExportedParameters;
            foreach (var table in Tables)
            {
                foreach (var parameter in table.Rows)
                {
                    LisExportParameter temp = new LisExportParameter(
                        parameter.Mnemonic,
                        parameter.Value);
                    temp.Units = parameter.Units;
                    temp.Description = parameter.Description;
                    temp.Table = parameter.Table.TrimEnd(' ');
                    temp.MnemColumn = table.MnemColumn.TrimEnd(' ');
                    temp.ValueColumn = table.ValueColumn.TrimEnd(' ');
                    temp.UnitsColumn = table.UnitsColumn.TrimEnd(' ');
                    temp.DescriptionColumn = table.DescriptionColumn.TrimEnd(' ');
                    exportedParameters.Add(temp);
                }
            }
        }

        /// <summary>
        /// Built anew on each read from the parameters whose IsChecked is false; callers get a
        /// snapshot that does not follow later changes.
        /// </summary>
        public IList<ParameterViewModel> UnselectedParameters
        {
            get
            {
                IList<ParameterViewModel> parameters = new List<ParameterViewModel>();
                foreach (var parameter in Parameters)
                {
                    if (!parameter.IsChecked)
                        parameters.Add(parameter);
                }
                return parameters;
            }
        }

        public int CurrentTableIndex
        {
            get
            {
                return currentTableIndex;
            }
            set
            {
                // An out-of-range value other than Tables.Count is not stored, but the change is
                // still raised at the end, so a bound selector is pushed back to the index
                // actually held.
                if (currentTableIndex != value)
                {
                    // Name editing is switched off on the table being left before the selection
                    // moves.
                    if ((currentTableIndex >= 0) && (currentTableIndex < Tables.Count))
                    {
                        Tables[currentTableIndex].IsNameEditing = false;
                    }

                    if ((value >= 0) && (value < Tables.Count))
                    {
                        currentTableIndex = value;
                    }

                    // add new table
                    if (value == Tables.Count)
                    {
                        // After a deletion the next number can be taken already, so it is raised
                        // until the name is free.
                        int number = Tables.Count;
                        string tmp;
                        // The number is raised before it is used, so with 3 tables the first name
                        // tried is NewTable plus 4, then 5 and so on until CheckName accepts it.
                        do
                            tmp = LISResources.NewTable + (++number).ToString(CultureInfo.CurrentCulture);
                        while (!CheckName(tmp));
                        AddTable(tmp);
                        Tables[currentTableIndex].IsNameEditing = false;
                        currentTableIndex = value;
                    }
                   
                    RaisePropertyChanged("CurrentTableIndex");
                }
            }
        }

        /// <summary>
        /// Set by the tables through their own IsCanUnchecked setter.
        /// </summary>
        public bool IsCanUnchecked
        {
            get
            {
                return isCanUnchecked;
            }
            set
            {
                if (isCanUnchecked != value)
                {
                    isCanUnchecked = value;
                    RaisePropertyChanged("IsCanUnchecked");
                }
            }
        }

        public IList<LisExportTableViewModel> Tables
        {
            get { return tables; }
        }

        /// <summary>
        /// The constructor assigns the name through TableName, which consults CheckName; a name
        /// already in use is refused there and the table is left without a name, so callers pass a
        /// free one.
        /// </summary>
        public void AddTable(string name)
        {
            LisExportTableViewModel table = new LisExportTableViewModel(name, this);
            Tables.Add(table);
            RaisePropertyChanged("Tables");
        }

        /// <summary>
        /// Column names are copied from the template table; the new table is not fixed, so each
        /// passes through SetColumnName and is cut to four characters.
        /// </summary>
        public void AddTable(ParametersTable parametersTable)
        {
            LisExportTableViewModel table = new LisExportTableViewModel(parametersTable.Name, this);
            table.MnemColumn = parametersTable.IdColumn;
            table.ValueColumn = parametersTable.ValueColumn;
            table.UnitsColumn = parametersTable.UnitsColumn;
            table.DescriptionColumn = parametersTable.DescriptionColumn;
            Tables.Add(table);
            RaisePropertyChanged("Tables");
        }

        public void ClearTables()
        {
            // Clear unchecks every parameter assigned to each table, the fixed one included, so
            // afterwards all parameters are unselected.
            foreach (var table in Tables)
            {
                table.Clear();
            }

            // The list is replaced rather than emptied, so a reference to the old list taken from
            // Tables keeps its former contents.
            tables = new List<LisExportTableViewModel>();
            tables.Add(Cons);
            RaisePropertyChanged("Tables");
        }

        public void DelTable(LisExportTableViewModel table)
        {
            // Only non-fixed tables can be deleted; the rows are released first so their
            // parameters return to UnselectedParameters.
            if (table.IsNotFixed)
            {
                table.Clear();
                Tables.Remove(table);
                RaisePropertyChanged("Tables");
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison against every current table name; trailing spaces make
        /// a name differ, and the table being renamed is compared with its own old name too.
        /// </summary>
        internal bool CheckName(string name)
        {
            bool result = true;
            foreach (var table in Tables)
            {
                if (table.TableName == name)
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Replaces the selected template's tables with the current ones; a missing sender or no
        /// selected template leaves the template unchanged.
        /// </summary>
        protected override void OnTemplateSaved(object sender, EventArgs e)
        {
            var templateManager = sender as TemplateSelectionViewModel;
            if (templateManager == null || templateManager.SelectedTemplate == null)
                return;

            var template = templateManager.SelectedTemplate;
            template.ParametersTables.Clear();
            template.FileFormat = LisIdentifierResource.Extensions;
            foreach (var modelTable in Tables)
            {
                var parametersTable = new ParametersTable();
                parametersTable.Name = modelTable.TableName.TrimEnd(' ');
                parametersTable.IdColumn = modelTable.MnemColumn.TrimEnd(' ');
                parametersTable.ValueColumn = modelTable.ValueColumn.TrimEnd(' ');
                parametersTable.UnitsColumn = modelTable.UnitsColumn.TrimEnd(' ');
                parametersTable.DescriptionColumn = modelTable.DescriptionColumn.TrimEnd(' ');

                foreach (var modelParameter in modelTable.Rows)
                {
                    if (modelParameter.IsChecked)
                    {
                        var tableRow = new ParametersTableRow();
                        tableRow.Mnemonic = modelParameter.Mnemonic;
                        tableRow.ParameterName = modelParameter.Name;

                        // A non-repeated parameter always adds a row with its units and
                        // description. A repeated one adds a row without them, and only if no row
                        // with the same parameter name is already in this table; for example, two
                        // checked repeated parameters named GR in one table save a single GR row.
                        if (!modelParameter.IsRepeated)
                        {
                            tableRow.Units = modelParameter.Units;
                            tableRow.Description = modelParameter.Description;
                            parametersTable.Rows.Add(tableRow);
                        }
                        else
                        {
                            bool exists = false;
                            foreach (var row in parametersTable.Rows)
                            {
                                if (row.ParameterName == tableRow.ParameterName)
                                {
                                    exists = true;
                                    break;
                                }
                            }

                            if (!exists)
                            {
                                parametersTable.Rows.Add(tableRow);
                            }
                        }
                    }
                }

                template.ParametersTables.Add(parametersTable);
            }
        }

        protected override void OnTemplateApplied(object sender, EventArgs e)
        {
            base.OnTemplateApplied(sender, e);
            // Every parameter is unchecked and unassigned before the template is applied, so only
            // template rows decide the new selection.
            ClearTables();

            foreach (var parameter in Parameters)
            {
                parameter.Mnemonic = "";
                parameter.IsChecked = false;
                string mnemonics = "";
                ParametersTable table = null;
                // Repeated parameters are matched only for the default observation; the others
                // stay unchecked.
                if (!parameter.IsRepeated || parameter.Observation == DefaultObservation)
                {
                    if (SelectedTemplate != null)
                    {
                        foreach (var tmplTable in SelectedTemplate.ParametersTables)
                        {
                            foreach (var tmplParameter in tmplTable.Rows)
                            {
                                if (tmplParameter.ParameterName == parameter.Name)
                                {
                                    table = tmplTable;
                                    mnemonics = tmplParameter.Mnemonic;
                                    // The break leaves only the row loop, so the search goes on
                                    // through later tables and the last table holding the
                                    // parameter name wins; with GR in tables A and B, the
                                    // parameter ends up in B with B's mnemonic.
                                    break;
                                }
                            }
                        }
                    }

                    // An empty mnemonic counts as no match, so a template row with a blank
                    // mnemonic leaves its parameter unchecked; a non-empty one also guarantees
                    // table was found.
                    if (!String.IsNullOrEmpty(mnemonics))
                    {
                        bool tableExists = false;
                        foreach (var t in Tables)
                        {
                            if (t.TableName == table.Name)
                            {
                                tableExists = true;
                                break;
                            }
                        }

                        // Tables are matched by name, so template tables sharing a name become one
                        // table; a newly added table takes its column names from the template.
                        if (!tableExists)
                            AddTable(table);

                        // Table and mnemonic are set before IsChecked, so a parameter is never
                        // checked while it still points at no table.
                        parameter.Table = table.Name;
                        parameter.Mnemonic = mnemonics;
                        parameter.IsChecked = true;
                    }
                }
            }

            // When the index is already 0 this assignment does nothing and raises no change.
            CurrentTableIndex = 0;
        }

        private void OnParameterChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged("UnselectedParameters");
            RaisePropertyChanged("Tables");
        }
    }

    /// <summary>
    /// One export table seen by the view; its name and column names are stored here, while its rows
    /// are read from the parent page's parameters.
    /// </summary>
    public class LisExportTableViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Upper limit on the length of the column names; longer input is cut by SetColumnName.
        /// </summary>
        public const int MnemonicsMaxLength = 4;
        private LisTemplatePageViewModel Parent;
        private string tableName;
        private bool isCanUnchecked;
        private bool isNameEditing;

        /// <summary>
        /// Default column names, kept by the fixed table because SetColumnName ignores changes
        /// there.
        /// </summary>
        private string mnemColumn = "MNEM";
        private string valueColumn = "VALU";
        private string unitsColumn = "TUNI";
        private string descriptionColumn = "DESC";

        /// <summary>
        /// Without a parent the name is stored directly with no uniqueness check and the table is
        /// fixed.
        /// </summary>
        public LisExportTableViewModel(string name)
        {
            tableName = name;
            IsNotFixed = false;
        }

        public LisExportTableViewModel(string name, LisTemplatePageViewModel parent)
        {
            // Parent is set before TableName so the name setter checks it against the parent's
            // tables.
            Parent = parent;
            TableName = name;
            IsNotFixed = true;
        }

        public IList<ParameterViewModel> AllParameters
        {
            get { return Parent.Parameters; }
        }

        /// <summary>
        /// Renaming moves the rows to the new name; a name that is taken is refused and the rows
        /// stay.
        /// </summary>
        public string TableName
        {
            get { return tableName; }
            set
            {
                if (tableName != value)
                {
                    if (Parent == null)
                    {
                        tableName = value;
                    }
                    else if (Parent.CheckName(value))
                    {
                        if (AllParameters != null)
                        {
                            // Rows are taken before the name changes, because Rows filters by the
                            // current name and would find nothing once it was replaced.
                            var rows = Rows;
                            foreach (var parameter in rows)
                            {
                                parameter.Table = value;
                            }
                        }

                        tableName = value;
                    }

                    // Raised even when the new name was refused, so a bound editor is set back to
                    // the name actually held.
                    RaisePropertyChanged("TableName");
                }
            }
        }

        public string MnemColumn
        {
            get { return mnemColumn; }
            set
            {
                // On a fixed table SetColumnName leaves the field as it is, yet the change is
                // still raised so the view shows the kept value.
                SetColumnName(value, ref mnemColumn);
                RaisePropertyChanged("MnemColumn");
            }
        }

        public string ValueColumn
        {
            get { return valueColumn; }
            set
            {
                SetColumnName(value, ref valueColumn);
                RaisePropertyChanged("ValueColumn");
            }
        }

        public string UnitsColumn
        {
            get { return unitsColumn; }
            set
            {
                SetColumnName(value, ref unitsColumn);
                RaisePropertyChanged("UnitsColumn");
            }
        }

        public string DescriptionColumn
        {
            get { return descriptionColumn; }
            set
            {
                SetColumnName(value, ref descriptionColumn);
                RaisePropertyChanged("DescriptionColumn");
            }
        }

        public bool IsNameEditing
        {
            get
            {
                return isNameEditing;
            }
            set
            {
                if (isNameEditing != value)
                {
                    isNameEditing = value;
                    // A fixed table accepts the value only long enough to be forced back to false,
                    // so it never enters name editing, though the change is still raised.
                    if (!IsNotFixed)
                        isNameEditing = false;

                    RaisePropertyChanged("IsNameEditing");
                }
            }
        }

        public bool IsNotFixed
        {
            get;
            set;
        }

        public bool IsCanUnchecked
        {
            get
            {
                return isCanUnchecked;
            }
            set
            {
                if (isCanUnchecked != value)
                {
                    // The value is also pushed to the parent page so the page-level binding
                    // follows the last table that changed it.
                    isCanUnchecked = value;
                    if (Parent != null)
                        Parent.IsCanUnchecked = value;

                    RaisePropertyChanged("IsCanUnchecked");
                }
            }
        }

        /// <summary>
        /// Recomputed on each read: checked parameters whose Table equals this name. A parameter
        /// carries a single Table value, so it belongs to one table at a time.
        /// </summary>
        public IList<ParameterViewModel> Rows
        {
            get
            {
                IList<ParameterViewModel> parameters = new List<ParameterViewModel>();
                foreach (var parameter in AllParameters)
                {
                    if (parameter.IsChecked && (parameter.Table == TableName))
                    {
                        parameters.Add(parameter);
                    }
                }

                return parameters;
            }
        }

        public void Clear()
        {
            if (AllParameters != null)
            {
                // The rows are taken once before the loop, since unchecking each parameter takes
                // it out of Rows.
                var rows = Rows;
                foreach (var parameter in rows)
                {
                    parameter.Table = "";
                    parameter.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// On a non-fixed table, null or empty becomes an empty string and longer names are cut;
        /// for example DESCRIPTION becomes DESC. A fixed table ignores the call.
        /// </summary>
        private void SetColumnName(string name, ref string column)
        {
            if (IsNotFixed)
            {
                if (String.IsNullOrEmpty(name))
                {
                    column = "";
                }
                else
                {
                    if (name.Length > MnemonicsMaxLength)
                    {
                        column = name.Substring(0, MnemonicsMaxLength);
                    }
                    else
                    {
                        column = name;
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
