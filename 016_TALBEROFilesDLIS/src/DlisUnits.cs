/*
 * Converts unit objects to their symbol strings from IdentifierResource and converts symbols back
 * to unit objects, for length, frequency and time units. Both directions use the same fourteen
 * resource entries, so a unit added to one table also needs an entry in the other to round-trip.
 */
using System;
using System.Collections.Generic;
using TALBERO.Base.Units;

namespace TALBERO.Files.DLIS
{
    /// <summary>
    /// Преобразование единиц измерения в строковые обозначения и обратно.
    /// </summary>
    static class DlisUnits
    {
        /// <summary>
        /// Filled once during static initialization, keyed by the runtime type of each unit object
        /// rather than by the object itself.
        /// </summary>
        private static Dictionary<Type, string> defaultUnitSymbol = InitDictionary();

        /// <summary>
        /// Метод приведения из <see cref="UnitBase"/> значения в строку
        /// </summary>
        /// <param name="units"> значение перечисляемого типа</param>
        /// <returns>значение типа String</returns>
        internal static string ToString(UnitBase units)
        {
            // Looks up by units.GetType(), so a null argument throws NullReferenceException and a
            // type not in the table throws KeyNotFoundException.
            return defaultUnitSymbol[units.GetType()];
        }

        /// <summary>
        /// Returns the unit whose resource symbol matches the given string exactly, or null when no
        /// symbol matches.
        /// </summary>
        internal static UnitBase ToUnitBase(string units)
        {
            // Rebuilt on every call, so the symbols come from IdentifierResource as it resolves at
            // call time.
            Dictionary<string, UnitBase> dict = new Dictionary<string, UnitBase> {
                {IdentifierResource.km, LengthUnits.Kilometer}, 
                {IdentifierResource.m, LengthUnits.Meter},
                {IdentifierResource.dm, LengthUnits.Decimeter},
                {IdentifierResource.cm, LengthUnits.Centimeter},
                {IdentifierResource.mm, LengthUnits.Millimeter},
                {IdentifierResource.In, LengthUnits.Inch},
                {IdentifierResource.Hz, FrequencyUnits.Herz},
                {IdentifierResource.kHz, FrequencyUnits.Kiloherz},
                {IdentifierResource.MHz, FrequencyUnits.Megaherz},
                {IdentifierResource.h, TimeUnits.Hour},
                {IdentifierResource.min, TimeUnits.Minute},
                {IdentifierResource.s, TimeUnits.Second},
                {IdentifierResource.ms, TimeUnits.Millisecond},
                {IdentifierResource.us, TimeUnits.Microsecond}};

            // Keys use the default string comparer, which is case-sensitive, so "M" does not match
            // the "m" entry; a null argument throws ArgumentNullException here.
            if (dict.ContainsKey(units))
                return dict[units];
            else
                return null;

        }

        /// <summary>
        /// Builds the table for defaultUnitSymbol, mirroring the pairs used in ToUnitBase.
        /// </summary>
        private static Dictionary<Type, string> InitDictionary()
        {
            return new Dictionary<Type, string> {
                {LengthUnits.Kilometer.GetType() , IdentifierResource.km}, 
                {LengthUnits.Meter.GetType(), IdentifierResource.m},
                {LengthUnits.Decimeter.GetType(), IdentifierResource.dm},
                {LengthUnits.Centimeter.GetType(), IdentifierResource.cm},
                {LengthUnits.Millimeter.GetType(), IdentifierResource.mm},
                {LengthUnits.Inch.GetType(), IdentifierResource.In},
                {FrequencyUnits.Herz.GetType(), IdentifierResource.Hz},
                {FrequencyUnits.Kiloherz.GetType(), IdentifierResource.kHz},
                {FrequencyUnits.Megaherz.GetType(), IdentifierResource.MHz},
                {TimeUnits.Hour.GetType(), IdentifierResource.h},
                {TimeUnits.Minute.GetType(), IdentifierResource.min},
                {TimeUnits.Second.GetType(), IdentifierResource.s},
                {TimeUnits.Millisecond.GetType(), IdentifierResource.ms},
                {TimeUnits.Microsecond.GetType(), IdentifierResource.us}};
        }
    }
}
