using System;
using System.Globalization;
using Physics.Units;

namespace Physics.Values
{
    /// <summary>
    /// PhysicalValue tテュpus, scalar fizikai meghatテ。rozottsテ。got reprezentテ。l
    /// </summary>
    public abstract class PhysicalValue
    {
        /// <summary>
        /// Az テゥrテゥk mテゥrテゥsテゥnテゥl hasznテ。lt mテゥrテゥkegysテゥg 
        /// </summary>
        protected Unit fUnit;

        /// <summary>
        /// Mテゥrテゥkegysテゥg konvertテ。lテウ
        /// </summary>
        public static UnitConverter UnitConverter = new UnitConverter();

        /// <summary>
        /// Az テゥrテゥk mテゥrテゥsテゥnテゥl hasznテ。lt mテゥrテゥkegysテゥg
        /// </summary>
        public virtual Unit Unit 
        { 
            get 
            { 
                return fUnit;
            }
            set 
            {
                SetUnit(value);
            }
        }

        /// <summary>
        /// テゥrtテゥk レjraszテ。molテ。sa レj mテゥrテゥkegysテゥget hasznテ。lva
        /// </summary>
        /// <param name="_from">Eredeti mテゥrテゥkegysテゥg</param>
        /// <param name="_to">レj mテゥrテゥkegysテゥg</param>
        protected abstract void ConvertValue(Unit _from, Unit _to);

        /// <summary>
        /// Mテゥrテゥkegysテゥg beテ。llテュtテ。sa
        /// </summary>
        /// <param name="value">レj mテゥrテゥkegysテゥg</param>
        protected virtual void SetUnit(Unit value)
        {
            if (fUnit != null)
            {
                // When the units are not convertible, the assignment is silently ignored and the
                // value keeps its old unit and number, with no exception.
                if (Unit.Convertible(fUnit, value))
                {   
                    // The old unit is kept because fUnit must hold the new unit before
                    // ConvertValue runs, and ConvertValue needs both units to rescale the stored
                    // number.
                    Unit v = fUnit; 
                    fUnit = value;
                    ConvertValue(v, value);
                    return;
                }
            }
            else
            {
                // With no current unit there is nothing to rescale, so the number is left as is
                // and simply takes on the new unit.
                this.fUnit = value;
            }
        }

        protected abstract string ValueToString(CultureInfo culture);

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="aUnit">Mテゥrテゥkegysテゥg</param>
        public PhysicalValue(Unit aUnit)
        {
            // The unit may be null here, but ToString reads fUnit.Dimension without a check, so
            // formatting a value with a null unit throws.
            fUnit = aUnit;
        }

        /// <summary>
        /// Az テゥrtテゥk stringテカ konvertテ。lテ。sa
        /// </summary>
        /// <param name="culture">Kultura</param>
        /// <returns>stringテカ alakja</returns>
        public string ToString(CultureInfo culture)
        {
            string unitStr;

            // Dimensionless values are written as the bare number, with no separator and no unit
            // text.
            if (fUnit.Dimension == Dimension.Dimensionless)
            {
                unitStr = String.Empty;
            }
            else
            {
                unitStr = UnitToString(culture);
            }

            string ustr = String.Empty;   //it will be returned if unitStr == String.Empty
            // The separator is added only when there is unit text, so a converter that returns an
            // empty string also gives a bare number.
            if (!String.IsNullOrEmpty(unitStr))
            {
                ustr = Symbols.UnitSeparationSign + unitStr;
            }
            return ValueToString(culture) + ustr;
        }

        /// <summary>
        /// Az テゥrtテゥk stringテカ konvertテ。lテ。sa aktuテ。lis kulturテ。ban
        /// </summary>
        /// <returns>stringテカ alakja</returns>
        public override string ToString()
        {
            return ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Mテゥrテゥkegysテゥg stringテカ konvertテ。lテ。sa, ha lehetsテゥges
        /// </summary>
        /// <param name="culture">Kultura</param>
        /// <returns>Konvertテ。lt stringテカ</returns>
        protected virtual string UnitToString(CultureInfo culture)
        {
            if (fUnit != null)
            {
                string error = null;
                string fUnitStr = null;
                // Without a shared converter the unit's own ToString is used, so the output may
                // not parse back through StrToUnit.
                if (UnitConverter != null)
                {
                    fUnitStr = UnitConverter.ConvertToString(fUnit, out error);
                }
                else
                {
                    fUnitStr = fUnit.ToString();
                }
                // Any error text from the converter is turned into an exception, even when it also
                // returned a string.
                if (!String.IsNullOrEmpty(error))
                    throw new ValueConversionException(Messages.UnitConversionError + ": " + error);
                return fUnitStr;
            }
            return null;
        }

        /// <summary>
        /// Stringテカ mテゥrテゥkegysテゥgテゥ alakテゥ konvertテ。lテ。sa
        /// </summary>
        /// <param name="str">Stringテカ</param>
        /// <param name="error">Hibテ。juzenet, ha a string nem konvertテ。lhatテГ</param>
        /// <returns>Az mテゥrテゥkegysテゥg</returns>
        protected static Unit StrToUnit(string str, out string error)
        {
            Unit u = null;
            error = null;

            // UnitConverter is a public static field that can be set to null, which makes every
            // parse fail with this message.
            if (UnitConverter == null)
            {
                error = Messages.UnitConversionError + ": no converter available";
                return u;
            }

            u = UnitConverter.ConvertString(str, out error);


            return u;
        }
    }
}
