/*
 * Ties ResourceEnumConverter to MATPADResources.ResourceManager, so the given enum type is
 * converted using this application's resource strings.
 */
using System.Collections.Concurrent;

using System;
using System.Resources;

using TALBERO.Base;

namespace MATPAD
{
    public class LocalizedEnumConverter : ResourceEnumConverter
    {
        public LocalizedEnumConverter(Type type)
            : base(type, MATPADResources.ResourceManager)
        {
        }
    }
}
