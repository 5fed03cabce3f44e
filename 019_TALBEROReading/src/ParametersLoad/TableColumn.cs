/*
 * Represents one column of a parameter table whose kind the user picks in a header combo box. A
 * new kind is accepted only while the owning TableListColumns allows kind changes. The column then
 * takes that kind away from any other column and makes the table's rows refresh their parameters.
 */
using System.ComponentModel;

namespace TALBERO.Reading.ParametersLoad
{
  public class TableColumn : INotifyPropertyChanged
  {
    #region Construction
    internal TableColumn(string header, string identifier, TableListColumns parent)
    {
      Header = header;
      Identifier = identifier;
      Parent = parent;

      ColumnKindsViewModel.Init();
    }
    #endregion Construction

    #region Properties
    public TableListColumns Parent { get; private set; }
    public string Header { get; private set; }
    public string Identifier { get; private set; }

    public bool IsKindChanging
    {
      get { return Parent.IsKindChanging; }
    }

    public ColumnKind ColumnKind
    {
      get
      {
        return columnKind;
      }

      set
      {
        // Unchanged values, and any assignment while the parent forbids kind changes, are dropped
        // silently with no notification.
        if (columnKind != value && IsKindChanging)
        {
          columnKind = value;

          ColumnsKindChange();
          UpdateParameters();

          RaisePropertyChanged("ColumnKind");
          // IndexColumnKind is raised as well, because the combo box binds to the index and would
          // otherwise show a stale item.
          RaisePropertyChanged("IndexColumnKind");
        }
      }
    }

    #region Combo items
    public static System.Collections.Generic.IList<ColumnKindsViewModelItem> HeaderComboItems
    {
      get { return ColumnKindsViewModel.Items; }
    }

    public int IndexColumnKind
    {
      // The combo index is the enum's byte value, so index 3 means Units.
      get { return (byte)this.ColumnKind; }
      set
      {
        if ((byte)ColumnKind != value)
          ColumnKind = (ColumnKind)(byte)value;
      }
    }

    #endregion
    
    #endregion Properties

    private void ColumnsKindChange()
    {
      // Many columns may share None, and returning here also ends the recursion when another
      // column is reset below.
      if (columnKind == ColumnKind.None) return;
      foreach (TableColumn item in Parent.Items)
      {
        // Each non-None kind is held by at most one column, so the first match is the only one.
        // Resetting it goes through its own setter, which notifies and refreshes the rows.
        if (item != this && item.ColumnKind == ColumnKind)
        {
          item.ColumnKind = ColumnKind.None;
          break;
        }
      }
    }

    private void UpdateParameters()
    {
      TableViewModel parentTable = Parent.Parent;
      if (parentTable.SelectedParameters == null) return;
      foreach (var row in parentTable.Rows) row.UpdateParameter();
    }

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;
    protected void RaisePropertyChanged(string name)
    {
      if(PropertyChanged!=null)
        PropertyChanged(this,new PropertyChangedEventArgs(name));
    }

    #endregion

    #region Implementation Attrbutes

    private ColumnKind columnKind;

    #endregion Implementation Attributes
    
  }
}
