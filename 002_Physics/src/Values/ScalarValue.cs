using System;
using Physics.Units;
using System.Globalization;

namespace Physics.Values
{
    /// <summary>
    /// Scalテ。ris fizikai meghatテ。rozottsテ。got reprezentテ。l, a skテ。lテ。ris レrtテゥket mテゥrテゥkegysテゥggel egテゥsziti
    /// </summary>
    public sealed class ScalarValue : PhysicalValue
    {
        /// <summary>
        /// Az テゥrテゥk
        /// </summary>
        private double fValue;

        /// <summary>
        /// テゥrテゥk レjraszテ。molテ。sa レj mテゥrテゥkegysテゥget hasznテ。lva
        /// </summary>
        /// <param name="_from">Eredeti mテゥrテゥkegysテゥg</param>
        /// <param name="_to">レj mテゥrテゥkegysテゥg</param>
        protected override void ConvertValue(Unit _from, Unit _to)
        {
            // The unit has already been replaced when this runs, so the new unit must never be
            // read from fUnit here; the arguments carry both units.
            fValue = Unit.Convert(_from, _to, fValue);
        }

        protected override string ValueToString(CultureInfo culture)
        {
            return fValue.ToString(culture);
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="aUnit">Mテゥrテゥkegysテゥg</param>
        /// <param name="aValue">テゥrテゥk</param>
        public ScalarValue(Unit aUnit, double aValue) : base(aUnit)
        {
            fValue = aValue;
        }

        /// <summary>
        /// Az tテゥnyleges テゥrtテゥk.
        /// </summary>
        public double Value 
        {
            get
            {
                return fValue;
            }
            set
            {
                fValue = value;
            }
        }

        /// <summary>
        /// Stringテカ alakjテГbテウl ScalarValue-t csinテ。l
        /// </summary>
        /// <param name="str">Stringテカ</param>
        /// <param name="culture">Kultura</param>
        /// <param name="value">ScalarValue</param>
        /// <param name="error">Eredmテゥny</param>
        /// <returns>true, ha sikerテМlt a konverziテウ</returns>
        public static bool TryParse(string str, CultureInfo culture, out ScalarValue value, 
                                    out string error) 
        {
            error = null;
            value = null;
            if (String.IsNullOrEmpty(str))
            {
                error = Messages.ValueParsingError + ": empty string";
                return false;
            }

            string valStr = "";         //numeric value string
            string uStr = "";
            // Only the first blank splits the text, so "12.5 m s" parses "12.5" as the number and
            // "m s" as the unit; a leading blank leaves an empty number string and the parse
            // fails.
            int i = str.IndexOf(' ');   //the first blank
            if (i < 0)
            {
                //No space -> no unit
                valStr = str;   //all the string is a numeric value
            }
            else
            {
                valStr = str.Substring(0, i);
                uStr = str.Substring(i +1, str.Length - i -1);
            }
            try
            {
                // Double.Parse runs before the unit is looked up, so a bad number reports its
                // format error and the unit is never examined.
                double val = Double.Parse(valStr, culture);
                Unit u = StrToUnit(uStr, out error);
                // A null unit returns false and keeps the error text set by the converter.
                if (u != null)
                {
                    value = new ScalarValue(u, val);
                    return true;
                }
            }
            catch(Exception ex)
            {
                // Exceptions from the number or unit parsing are turned into error text, so
                // TryParse does not throw for malformed input.
                error = ex.Message;
            }
            
  
            return false;
        }

        /// <summary>
        /// Stringテカ alakjテГbテウl ScalarValue-t csinテ。l aktuテ。lis kulturテ。ban
        /// </summary>
        /// <param name="str">Stringテカ</param>
        /// <param name="value">ScalarValue</param>
        /// <param name="error">Eredmテゥny</param>
        /// <returns>true, ha sikerテМlt a konverziテウ</returns>
        public static bool TryParse(string str, out ScalarValue value, out string error)
        {
            return TryParse(str, CultureInfo.CurrentCulture, out value, out error);
        }

        /// <summary>
        /// Stringテカ alakjテГbテウl ScalarValue-t csinテ。l a kulturテ。nak megfelelテмen
        /// </summary>
        /// <param name="str">Stringテカ</param>
        /// <param name="culture">Kultura</param>
        /// <returns>	ScalarValue</returns> 
        public static ScalarValue Parse(string str, CultureInfo culture)
        {
            ScalarValue value = null;
            string error = null;
            if (ScalarValue.TryParse(str, culture, out value, out error))
                return value;
            else
                throw new ValueConversionException(error);
        }

        /// <summary>
        /// Stringテカ alakjテГbテウl ScalarValue-t csinテ。l aktuテ。lis kulturテ。ban
        /// </summary>
        /// <param name="str">Stringテカ</param>
        /// <returns>ScalarValue</returns>
        public static ScalarValue Parse(string str)
        {
            return ScalarValue.Parse(str, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Additテゥ. 
        /// Az eredmテゥny mテゥrテゥkegysテゥge az elsテ・ tag
        /// mテゥrテゥkegysテゥge 
        /// </summary>
        /// <param name="x">Az elsテ・ tag</param>
        /// <param name="y">A mテ。sodik tag</param>
        /// <returns>Az összeg</returns>
        public static ScalarValue operator +(ScalarValue x, ScalarValue y)
        {
            ScalarValue result = null;
            // For incompatible units the result is null instead of an exception, so callers must
            // check for it.
            if (Unit.Convertible(x.Unit, y.Unit))
            {
                Unit u = x.Unit;
                Double v1 = x.Value;
                // y is converted into x's unit, so 1 km + 500 m gives 1.5 km, while 500 m + 1 km
                // gives 1500 m.
                Double v2 = Unit.Convert(y.Unit, u, y.Value);
                result = new ScalarValue(u, v1 + v2);
            }
            return result;
        }

        /// <summary>
        /// Kivテゥtelテゥs. 
        /// Az eredmテゥny mテゥrテゥkegysテゥge az elsテ・ tag
        /// mテゥrテゥkegysテゥge 
        /// </summary>
        /// <param name="x">Kisebbテスtendテ・</param>
        /// <param name="y">Kisebbテスtテгdony</param>
        /// <returns>Különbség</returns>
        public static ScalarValue operator -(ScalarValue x, ScalarValue y)
        {
            ScalarValue result = null;
            // As with addition, incompatible units give null, and the result keeps the unit of the
            // first operand.
            if (Unit.Convertible(x.Unit , y.Unit))
            {
                Unit u = x.Unit;
                Double v1 = x.Value;
                Double v2 = Unit.Convert(y.Unit, u, y.Value);
                result = new ScalarValue(u, v1 - v2);
            }
            return result;
        }

        /// <summary>
        /// Negテ。lテ。s
        /// </summary>
        /// <param name="x">Az テゥrtテゥk</param>
        /// <returns>Az ellentett</returns>
        public static ScalarValue operator -(ScalarValue x)
        {
            ScalarValue result = new ScalarValue(x.Unit, -x.Value);
            return result;
        }

        /// <summary>
        /// SzorzテЖs
        /// </summary>
        /// <param name="x">Az elsテ・ tényező</param>
        /// <param name="y">A mテ。sodik tényező</param>
        /// <returns>szorzat</returns>
        public static ScalarValue operator *(ScalarValue x, ScalarValue y)
        {
            // Multiplication combines units without conversion, so 2 km * 3 m gives 6 km·m, not
            // 6000 m².
            Unit resultUnit = x.Unit * y.Unit;
            ScalarValue result = new ScalarValue(resultUnit, x.Value * y.Value);
            return result;
        }

        public static ScalarValue operator *(ScalarValue x, double y)
        {
            ScalarValue result = new ScalarValue(x.Unit, x.Value * y);
            return result;
        }


        public static ScalarValue operator *(double x, ScalarValue y)
        {
            ScalarValue result = new ScalarValue(y.Unit, x * y.Value);
            return result;
        }

        public static ScalarValue operator *(ScalarValue x, Unit y)
        {
            ScalarValue result = new ScalarValue(x.Unit * y, x.Value);
            return result;
        }


        public static ScalarValue operator *(Unit x, ScalarValue y)
        {
            ScalarValue result = new ScalarValue(x * y.Unit, y.Value);
            return result;
        }

        /// <summary>
        /// OsztテЖs
        /// </summary>
        /// <param name="x">Osztando</param>
        /// <param name="y">Osztó</param>
        /// <returns>Hányados</returns>
        public static ScalarValue operator /(ScalarValue x, ScalarValue y)
        {
            Unit resultUnit = x.Unit / y.Unit;
            ScalarValue result = new ScalarValue(resultUnit, x.Value / y.Value);
            return result;
        }

        public static ScalarValue operator /(ScalarValue x, double y)
        {
            // The reciprocal is taken first, so dividing by zero gives infinity instead of
            // throwing.
            ScalarValue result = x * (1.0 / y);
            return result;
        }

        public static ScalarValue operator /(double x, ScalarValue y)
        {
            // The value is raised to the power -1 with its unit, so 2 / (4 s) gives 0.5 with unit
            // s^-1.
            ScalarValue result = (y ^ -1) * x;
            return result;
        }

        public static ScalarValue operator /(ScalarValue x, Unit y)
        {
            ScalarValue result = new ScalarValue(x.Unit / y, x.Value);
            return result;
        }

        public static ScalarValue operator /(Unit x, ScalarValue y)
        {
            ScalarValue result = (y ^ -1) * x;
            return result;
        }


        /// <summary>
        /// HatvテЖnyozテЖs.
        /// </summary>
        /// <param name="x">Alap</param>
        /// <param name="exponent">Kitevテ・</param>
        /// <returns>HatvテЖny</returns>
        public static ScalarValue operator ^(ScalarValue x, int exponent)
        {
            Unit resultUnit = x.Unit ^ exponent;
            // Math.Pow works on doubles, so a zero value with a negative exponent gives infinity.
            ScalarValue result = new ScalarValue(resultUnit, System.Math.Pow(x.Value, exponent));
            return result;
        }

        /// <summary>
        /// Egyenlテгsテгg
        /// </summary>
        /// <param name="x">Az elsテ・ テゥrtテゥk</param>
        /// <param name="y">A mテ。sodik テゥrtテゥk</param>
        /// <returns>true, ha egyenlテ・k</returns>
        public static bool operator ==(ScalarValue x, ScalarValue y)
        {
            // If both are null, or both are same instance, return true.
            if ((object)x == null && (object)y == null)
            {
                return true;
            }

            // If one is null, but not both, return false.
            if ((object)x == null || (object)y == null)
            {
                return false;
            }

            bool result = false;
            try
            {
                // Both sides are brought to a common base with Direct before they are compared, so
                // 1 km equals 1000 m.
                if (Unit.Convertible(x.Unit, y.Unit))
                {
                    double v1 = x.Unit.Direct(x.Value);
                    double v2 = y.Unit.Direct(y.Value);
                    // The comparison is exact double equality, so values that agree only up to
                    // rounding after conversion are not equal.
                    result = v1 == v2;
                }
            }
            catch(Exception)
            {
                
            }
            // Incompatible units and any exception thrown during conversion both count as "not
            // equal".
            return result;
        }

        /// <summary>
        /// Nemegyenlテгsテгg
        /// </summary>
        /// <param name="x">Az elsテ・ テゥrtテゥk</param>
        /// <param name="y">A mテ。sodik テゥrtテゥk</param>
        /// <returns>true, ha nem egyenlテ・k</returns>
        public static bool operator !=(ScalarValue x, ScalarValue y)
        {
#pragma warning disable 1718 //Disable "Comparison made to same variable" warning
            return !(x == y);
#pragma warning restore 1718 
        }

        /// <summary>
        /// Egyenlテгsテгg
        /// </summary>
        /// <param name="obj">A mテ。sodik テゥrtテゥk</param>
        /// <returns>true, ha egyenlテ・k</returns>
        public override bool Equals(object obj)
        {
            return this == obj as ScalarValue;
        }

        public override int GetHashCode()
        {
            // The hash comes from the value brought to the common base with Direct, as in ==, so
            // instances that are equal by == get the same hash.
            try
            {
                return fUnit.Direct(fValue).GetHashCode();
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Nagyobb
        /// </summary>
        /// <param name="x">Az elsテ・ テゥrtテゥk</param>
        /// <param name="y">A mテ。sodik テゥrtテゥk</param>
        /// <returns>true, ha x nagyobb</returns>
        public static bool operator >(ScalarValue x, ScalarValue y)
        {
            bool result = false;
            // Unlike ==, there is no null check, so a null operand throws NullReferenceException
            // here.
            if (Unit.Convertible(x.Unit, y.Unit))
            {
                double v1 = x.Unit.Direct(x.Value);
                double v2 = y.Unit.Direct(y.Value);
                // For incompatible units this returns false, so neither x > y nor x < y holds.
                result = v1 > v2;
            }
            return result;
        }

        /// <summary>
        /// Kisebb
        /// </summary>
        /// <param name="x">Az elsテ・ テゥrtテゥk</param>
        /// <param name="y">A mテ。sodik テゥrtテゥk</param>
        /// <returns>true, ha x kisebb</returns>
        public static bool operator <(ScalarValue x, ScalarValue y)
        {
            bool result = false;
			if (Unit.Convertible(x.Unit, y.Unit))
			{
                double v1 = x.Unit.Direct(x.Value);
                double v2 = y.Unit.Direct(y.Value);
                result = v1 < v2;
            }
            return result;
        }

        /// <summary>
        /// Nagyobb vagy egyenlテゥ
        /// </summary>
        /// <param name="x">Az elsテ・ テゥrtテゥk</param>
        /// <param name="y">A mテ。sodik テゥrtテゥk</param>
        /// <returns>true, ha x nagyobb vagy egyenlテゥ</returns>
        public static bool operator >=(ScalarValue x, ScalarValue y)
        {
            // Because == tolerates null while > does not, a pair of nulls gives true but a single
            // null throws.
            return x == y || x > y;
        }

        /// <summary>
        /// Kisebb vagy egyenlテゥ
        /// </summary>
        /// <param name="x">Az elsテ・ テゥrtテゥk</param>
        /// <param name="y">A mテ。sodik テゥrtテゥk</param>
        /// <returns>true, ha x kisebb vagy egyenlテゥ</returns>
        public static bool operator <=(ScalarValue x, ScalarValue y)
        {
            return x == y || x < y;
        }

    }
}
