namespace TALBERO.Reading.ParametersLoad
{
  /// <summary>
  /// Byte-based, so a column kind converts directly to and from a combo box index.
  /// </summary>
  public enum ColumnKind : byte
  {
    None,
    ID,
    Value,
    Units,
    Description,
  }
}
