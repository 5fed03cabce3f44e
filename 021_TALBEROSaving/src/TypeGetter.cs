namespace TALBERO.Saving
{
    using System;

    /// <summary>
    /// Try-style delegate: returns a bool and passes back the Type for a name through out.
    /// </summary>
    public delegate bool TypeGetter(string name, out Type type);
}
