namespace TALBERO.Saving
{
    /// <summary>
    /// Kinds of stored value, matching the VALUE, REFERENCE, ARRAY, REFARRAY, BINARY and EXTERNAL
    /// keywords by name.
    /// </summary>
    public enum ValueType
    {
        Unknown,
        Value,
        Reference,
        Array,
        ReferenceArray,
        Binary,
        External
    }
}
