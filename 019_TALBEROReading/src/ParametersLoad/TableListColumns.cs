/*
 * Keeps the ordered columns of a parameter table and lets callers find or assign the ID, value,
 * units and description columns by identifier. Each kind getter returns the identifier of the
 * first column with that kind, or null. Each setter hands the kind to the named column through
 * TableColumn.ColumnKind, which clears it from the previous holder.
 */
using System.Collections.Generic;

namespace TALBERO.Reading.ParametersLoad
{
  public class TableListColumns
  {
    internal TableListColumns(TableViewModel parentTable)
    {
      Parent = parentTable;
      // This flag starts true. While it is false, TableColumn ignores every kind assignment,
      // including those made by the setters here and by Add with a kind.
      IsKindChanging = true;
    }

    public TableViewModel Parent { get; private set; }
    internal IList<TableColumn> Items
    {
      get { return columns; }
    }

    public int Count
    {
      get { return columns.Count; }
    }

    /// <summary>
    /// Every TableColumn reads this through IsKindChanging before it accepts a new kind.
    /// </summary>
    public bool IsKindChanging { get; set; }


    public string IdColumn
    {
      get
      {
        foreach (TableColumn column in columns)
          if (column.ColumnKind == ColumnKind.ID)
            return column.Identifier;
        return null;
      }
      set
      {
        // An identifier that is not in the table leaves every column unchanged.
        int columnIndex = IdentifierToIndex(value);
        if (columnIndex != -1)
          columns[columnIndex].ColumnKind = ColumnKind.ID;
      }
    }

    public string ValueColumn
    {
      get
      {
        foreach (TableColumn column in columns)
          if (column.ColumnKind == ColumnKind.Value)
            return column.Identifier;
        return null;
      }
      set
      {
        int columnIndex = IdentifierToIndex(value);
        if (columnIndex != -1)
          columns[columnIndex].ColumnKind = ColumnKind.Value;
      }
    }

    public string UnitsColumn
    {
      get
      {
        foreach (TableColumn column in columns)
          if (column.ColumnKind == ColumnKind.Units)
            return column.Identifier;
        return null;
      }
      set
      {
        int columnIndex = IdentifierToIndex(value);
        if (columnIndex != -1)
          columns[columnIndex].ColumnKind = ColumnKind.Units;
      }
    }

    public string DescriptionColumn
    {
      get
      {
        foreach (TableColumn column in columns)
          if (column.ColumnKind == ColumnKind.Description)
            return column.Identifier;
        return null;
      }
      set
      {
        int columnIndex = IdentifierToIndex(value);
        if (columnIndex != -1)
          columns[columnIndex].ColumnKind = ColumnKind.Description;
      }
    }

    public void Add(string header, string identifier)
    {
      TableColumn column = new TableColumn(header, identifier, this);
      columns.Add(column);
    }
    public void Add(string identifier)
    {
      // The identifier doubles as the header text.
      Add(identifier, identifier);
    }
    public void Add(string header, string identifier, ColumnKind kind)
    {
      Add(header, identifier);
      // ColumnKind.None matches no branch, so the new column keeps its default None kind.
      if (kind == ColumnKind.ID)
        IdColumn = identifier;
      else if (kind == ColumnKind.Value)
        ValueColumn = identifier;
      else if (kind == ColumnKind.Units)
        UnitsColumn = identifier;
      else if (kind == ColumnKind.Description)
        DescriptionColumn = identifier;
    }

    /// <summary>
    /// Linear search with ordinal string equality. With duplicate identifiers the first column
    /// wins, and a missing identifier yields -1.
    /// </summary>
    internal int IdentifierToIndex(string identifier)
    {
      for (int i = 0; i < columns.Count; i++)
        if (columns[i].Identifier == identifier)
          return i;
      return -1;
    }

    #region Implementation Attributes
    private IList<TableColumn> columns = new List<TableColumn>();
    #endregion Implementation Attributes
  }
}
