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
    // The names the format pages use: a mnemonic or text column names the parameter, a numeric one
    // holds its value, a parameter's long name describes it.
    Mnemonic = ID, Text = ID, Numeric = Value, Parameter = Description,
  }
}
