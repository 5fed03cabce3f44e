using System;
using System.Globalization;

using Physics.Units;

namespace Physics.Values
{
    /// <summary>
    /// A single double with a unit. Arithmetic returns new instances. Comparisons pass both sides
    /// through Unit.Direct before comparing.
    /// </summary>
    public sealed class ScalarValue : PhysicalValue
    {
        #region Common utilities

        /// <summary>
        /// Method is used for recounting of physical values when Value setting is performed
        /// and Unit is finding alteration.
        /// His presence is explained by effectiveness desires: sometimes the direct counting is the simpliest
        /// </summary>
        /// <param name="_from">Unit from</param>
        /// <param name="_to">Unit to</param>
        protected override void ConvertValue(Unit _from, Unit _to)
        {
            value = Unit.Convert(_from, _to, value);
        }

        /// <summary>
        /// Method is used for string representation of Value
        /// </summary>
        /// <returns>string</returns>
        protected override string ValueToString(CultureInfo culture)
        {           
            return value.ToString(culture);
        }
               
        #endregion

        #region Value

        /// <summary>
        /// Class value
        /// </summary>
        private double value;

        /// <summary>
        /// Contructor of class
        /// </summary>
        /// <param name="aUnit">Unit for physical value</param>
        /// <param name="aValue">Value</param>
        public ScalarValue(Unit aUnit, double aValue) : base(aUnit)
        {
            value = aValue;
        }

        /// <summary>
        /// Property is used for setting new value of scalar value
        /// </summary>
        public double Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }               
        #endregion

        #region String parsing and convertation

        /// <summary>
        /// Method try convert string (american standard representation with dimensions) to ScalarValue.
        /// If operation is fail - its reason is returned in variable error
        /// </summary>
        /// <param name="str">String value</param>
        /// <param name="value">Result of parsing</param>
        /// <param name="error">Reason of parsing inavailability</param>
        /// <returns>Bool value of parsing success</returns>
        public static bool TryParse(string str, CultureInfo culture, out ScalarValue value, out string error)
        {
            error = null;
            value = null;

            if (string.IsNullOrEmpty(str))
            {
                error = Messages.ValueParsingError + ": empty string";
                return false;
            }

            string _val = string.Empty;
            string _unit = string.Empty;

            // Only the first space splits: "2.0 kg m s-2" gives the number "2.0" and the unit text
            // "kg m s-2". Without a space, the whole string is the number and the unit text is
            // empty.
            int _indexSep = str.IndexOf(' ');
            if (_indexSep < 0)
            {
                _val = str;
            }
            else
            {
                _val = str.Substring(0, _indexSep);
                _unit = str.Substring(_indexSep + 1, str.Length - _indexSep - 1);
            }

            try
            {
                // The number is parsed before the unit. A malformed number is reported by its
                // exception message, and the unit is never looked at.
                double _d = double.Parse(_val, culture);
                Unit _u = StrToUnit(_unit, out error);

                // A null unit means the converter failed. error already holds its reason, and
                // false is returned.
                if (_u!=null)
                {
                    value = new ScalarValue(_u, _d);
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from the converter, becomes a false result carrying
                // its message.
                error = e.Message;
            }
            return false;
        }

        /// <summary>
        /// With the current culture, the same text can parse differently on machines with different
        /// decimal separators.
        /// </summary>
        public static bool TryParse(string str, out ScalarValue value, out string error)
        {
            return TryParse(str, CultureInfo.CurrentCulture, out value, out error);
        }

        /// <summary>
        /// Method try convert string (american standard representation with dimensions) to ScalarValue.
        /// If operation is fail - its reason is returned in variable error        
        /// </summary>
        /// <param name="str">String value</param>
        /// <returns>Result of parsing</returns>
        public static ScalarValue Parse(string str, CultureInfo culture)
        {
            ScalarValue _sv = null;
            string _error = null;

            if (TryParse(str, culture, out _sv, out _error))
            {
                return _sv;
            }
            else
            {
                // Throws with the reason reported by TryParse.
                throw new ValueConversionException(_error);
            }
        }

        public static ScalarValue Parse(string str)
        {
            return Parse(str, CultureInfo.CurrentCulture);
        }
        
        #endregion

        #region Operators overload
        
        /// <summary>
        /// Summation of scalar values
        /// </summary>
        /// <param name="x">X argument</param>
        /// <param name="y">Y argument</param>
        /// <returns>Value of summation</returns>
        public static ScalarValue operator +(ScalarValue x, ScalarValue y)
        {
            ScalarValue _result = null;
            // Incompatible units give null, not an exception. The result takes x's unit, and y is
            // converted into it.
            if (Unit.Convertible(x.Unit, y.Unit))
            {
                Unit _unit = x.Unit;
                double xValue = x.Value;
                double yValue = Unit.Convert(y.Unit, _unit, y.Value);

                _result = new ScalarValue(_unit, xValue + yValue);
            }

            return _result;
        }

        /// <summary>
        /// Subtraction of scalar values
        /// </summary>
        /// <param name="x">X argument</param>
        /// <param name="y">Y argument</param>
        /// <returns>Value of subtraction</returns>
        public static ScalarValue operator -(ScalarValue x, ScalarValue y)
        {
            ScalarValue _result = null;
            // Same rules as addition: null for incompatible units, result in x's unit.
            if (Unit.Convertible(x.Unit, y.Unit))
            {
              Unit _unit = x.Unit;
              double xValue = x.Value;
              double yValue = Unit.Convert(y.Unit, _unit, y.Value);

              _result = new ScalarValue(_unit, xValue - yValue);
            }

            return _result;
        }

        public static ScalarValue operator -(ScalarValue x)
        {
            ScalarValue _result = new ScalarValue(x.Unit, -x.Value);
            return _result;
        }

        /// <summary>
        /// Multiplying of scalar values
        /// </summary>
        /// <param name="x">X argument</param>
        /// <param name="y">Y argument</param>
        /// <returns>Value of multiplying</returns>
        public static ScalarValue operator *(ScalarValue x, ScalarValue y)
        {            
            // Units multiply without conversion, so 2 m * 3 s is 6 in the unit m·s.
            Unit _unit = x.Unit * y.Unit;
            ScalarValue _result = new ScalarValue(_unit, x.Value*y.Value);

            return _result;
        }
        
        public static ScalarValue operator *(ScalarValue x, double y)
        {
            ScalarValue _result = new ScalarValue(x.Unit, x.Value*y);
            return _result;
        }

        public static ScalarValue operator *(double x, ScalarValue y)
        {
            ScalarValue _result = new ScalarValue(y.Unit, x*y.Value);
            return _result;
        }

        public static ScalarValue operator *(ScalarValue x, Unit y)
        {
            // Only the unit changes; the number is kept.
            ScalarValue _result = new ScalarValue(x.Unit * y, x.Value);
            return _result;
        }

        public static ScalarValue operator *(Unit x, ScalarValue y)
        {
            ScalarValue _result = new ScalarValue(x * y.Unit, y.Value);
            return _result;
        }

        /// <summary>
        /// Division of scalar values
        /// </summary>
        /// <param name="x">X argument</param>
        /// <param name="y">Y argument</param>
        /// <returns>Value of division</returns>
        public static ScalarValue operator /(ScalarValue x, ScalarValue y)
        {
            Unit _unit = x.Unit / y.Unit;
            ScalarValue _result = new ScalarValue(_unit, x.Value/y.Value);

            return _result;
        }

        public static ScalarValue operator /(ScalarValue x, double y)
        {
            // Division by y is multiplication by 1/y. y = 0 gives an infinite or NaN number, not
            // an exception.
            ScalarValue _result = x*(1/y);
            return _result;
        }

        public static ScalarValue operator /(double x, ScalarValue y)
        {
            // x / y is y to the power -1, times x: 10 / (2 s) gives 0.5 s^-1, then 5 s^-1.
            ScalarValue _result = (y^-1)*x;
            return _result;
        }

        public static ScalarValue operator /(ScalarValue x, Unit y)
        {
            ScalarValue _result = new ScalarValue(x.Unit / y, x.Value);
            return _result;
        }

        public static ScalarValue operator /(Unit x, ScalarValue y)
        {
            // Same as double / value: y is inverted, then multiplied by the unit x.
            ScalarValue _result = (y ^ -1) * x;
            return _result;
        }

        /// <summary>
        /// Rising a scalar values to power
        /// </summary>
        /// <param name="x">X argument</param>
        /// <param name="y">Y argument</param>
        /// <returns>Value of multiplying</returns>
        public static ScalarValue operator ^(ScalarValue x, int exponent)
        {
            // Both the number and the unit are raised: (3 m)^2 gives 9 m^2.
            Unit _unit = x.Unit ^ exponent;
            ScalarValue _result = new ScalarValue(_unit, Math.Pow(x.Value,exponent));

            return _result;
        }
        /// <summary>
        /// Operator of equality
        /// </summary>
        /// <param name="x">Scalar argument</param>        
        /// <returns>True, if scalar values are equal</returns>
        public static bool operator ==(ScalarValue x, ScalarValue y)
        {
            // Casting to object keeps this operator from calling itself during the null checks.
            if (((object)x == null) && ((object)y == null)) return true;
            if (((object)x == null) || ((object)y == null)) return false;

            bool result = false;
            try
            {
                // Exact comparison of the Direct values. Incompatible units or any exception give
                // false.
                if (Unit.Convertible(x.Unit, y.Unit))
                {                    
                    double xd = x.Unit.Direct(x.Value);
                    double yd = y.Unit.Direct(y.Value);
                    result = (xd == yd);
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Operator of inequality
        /// </summary>
        /// <param name="x">Scalar argument</param>        
        /// <returns>True, if scalar values are not equal</returns>
        public static bool operator !=(ScalarValue x, ScalarValue y)
        {
            return !(x == y);
        }

        /// <summary>
        /// To determine whether the objext is equal or no
        /// </summary>
        /// <param name="obj">Input object</param>
        /// <returns>Bool value, true - if equal</returns>
        public override bool Equals(object obj)
        {
            ScalarValue v = obj as ScalarValue;
            // This test goes through the null-aware == operator above.
            if (v == null)
            {
                return false;
            }

            bool result = false;
            try
            {
                if (Unit.Convertible(v.Unit, Unit))
                {                    
                    double xd = v.Unit.Direct(v.Value);
                    double yd = Unit.Direct(Value);
                    // Unlike ==, Equals accepts an absolute difference of up to 1e-10 between the
                    // Direct values.
                    result = Math.Abs(xd - yd) <= 1e-10;
                }
            }
            catch (Exception)
            {
            }
            return result;            
        }

        /// <summary>
        /// To get HashCode
        /// </summary>
        /// <returns>Returns the HashCode</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator >(ScalarValue x, ScalarValue y)
        {
            bool result = false;
            // Incompatible units make both > and < false.
            if (Unit.Convertible(x.Unit, y.Unit))
            {                
                double xd = x.Unit.Direct(x.Value);
                double yd = y.Unit.Direct(y.Value);
                result = (xd > yd);
            }
            return result;
        }

        public static bool operator <(ScalarValue x, ScalarValue y)
        {
            bool result = false;
            if (Unit.Convertible(x.Unit, y.Unit))
            {                
                double xd = x.Unit.Direct(x.Value);
                double yd = y.Unit.Direct(y.Value);
                result = (xd < yd);
            }
            return result;
        }

        public static bool operator >=(ScalarValue x, ScalarValue y)
        {
            // >= and <= use the exact == above, not the tolerance of Equals.
            return x == y || x > y;
        }

        public static bool operator <=(ScalarValue x, ScalarValue y)
        {
            return x == y || x < y;
        }
          
        #endregion       
    }
}
