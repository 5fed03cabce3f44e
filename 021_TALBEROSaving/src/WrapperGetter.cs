namespace TALBERO.Saving
{
    using System;

    /// <summary>
    /// Try-style delegate that passes back a wrapper Type for a target Type through out.
    /// </summary>
    public delegate bool WrapperGetter(Type target, out Type wrapper);
}
