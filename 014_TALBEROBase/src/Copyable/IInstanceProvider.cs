/*
 * A provider reports its provided type and copies objects, untyped or typed.
 */
using System;

namespace TALBERO.Base.Copyable
{
    public interface IInstanceProvider<T> : IInstanceProvider
    {
        T CreateTypedCopy(T toBeCopied);
    }

    public interface IInstanceProvider
    {
        Type Provided { get; }
        object CreateCopy(object toBeCopied);
    }
}
