/*
 * Enum type converter that takes its display texts from WLDUIResource.
 */
using System;
using TALBERO.Base;

namespace WLDUI
{
    public class LocalizedEnumConverter : ResourceEnumConverter
    {
        public LocalizedEnumConverter(Type type) : base(type, WLDUIResource.ResourceManager) { }
    }
}
