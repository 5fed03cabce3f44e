using System;
using System.Collections.Generic;
using TALBERO.Base.Units;

namespace TALBERO.Files.LIS
{
    /// <summary>
    /// Maps a unit object to its LIS unit symbol by the unit's runtime type, using a table built
    /// once when the class is first used.
    /// </summary>
    static class LisUnits
    {
        internal static String ToString(UnitBase units)
        {
            // A unit whose type has no entry throws KeyNotFoundException, and a null unit throws
            // as well.
            return defaultUnitSymbol[units.GetType()];
        }

        private static Dictionary<Type, String> InitDictionary()
        {
            return new Dictionary<Type, String>()
            {
                { LengthUnits.Centimeter.GetType(), LisIdentifierResource.CM },
                { LengthUnits.Millimeter.GetType(), LisIdentifierResource.MM },
                
                { TimeUnits.Microsecond.GetType(), LisIdentifierResource.US }
            };
        }

        private static Dictionary<Type, String> defaultUnitSymbol = InitDictionary();
    }
}
