namespace TALBERO.Saving
{
    using System;

    /// <summary>
    /// Delegate that turns a string into an object of the given Type.
    /// </summary>
    public delegate object StringToObjectConverter(string value, Type type);
}
