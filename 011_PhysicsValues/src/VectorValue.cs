using System;
using System.Globalization;

using Mathematics.LA;

using Physics.Units;

namespace Physics.Values
{
    /// <summary>
    /// A Vector3D whose three components share one unit.
    /// </summary>
    public sealed class VectorValue : PhysicalValue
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
            // Each component is converted with the same pair of units.
            value.X1 = Unit.Convert(_from, _to, value.X1);
            value.X2 = Unit.Convert(_from, _to, value.X2);
            value.X3 = Unit.Convert(_from, _to, value.X3);
        }

        /// <summary>
        /// Method is used for string representation of Value
        /// </summary>
        /// <returns>string</returns>
        protected override string ValueToString(CultureInfo culture)
        {
            string _result = value.ToString(culture);
            return _result;
        }

        #endregion

        #region Value

        /// <summary>
        /// Class value
        /// </summary>
        private Vector3D value;

        /// <summary>
        /// Contructor of class
        /// </summary>
        /// <param name="aUnit">Unit for physical value</param>
        /// <param name="aValue">Value</param>
        public VectorValue(Unit aUnit, Vector3D aVector) : base(aUnit)
        {
            value = aVector;
        }

        /// <summary>
        /// Property is used for setting new value of scalar value
        /// </summary>
        public Vector3D Value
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

        /// <summary>
        /// Vector 3D indexator property
        /// </summary>
        public ScalarValue this[int index]
        {
            get
            {
                // The component is returned in the vector's unit.
                return new ScalarValue(unit, value[index]);
            }
            set
            {
                // The incoming scalar is converted into the vector's unit before it is stored.
                double val = Unit.Convert(value.Unit, unit, value.Value);
                this.value[index] = val;
            }
        }
        #endregion

        #region String parsing and convertation

        /// <summary>
        /// Method try convert string (american standard representation with dimensions) to ScalarValue.
        /// If operation is fail - its reason is returned in variable error
        /// Example of string (also valid according to )
        /// (1.000000 -0.000887 -0.003589) [m]
        /// </summary>
        /// <param name="str">String value</param>
        /// <param name="value">Result of parsing</param>
        /// <param name="error">Reason of parsing inavailability</param>
        /// <returns>Bool value of parsing success</returns>
        public static bool TryParse(string str, CultureInfo culture, out VectorValue value, out string error)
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

            // Only the first '(' and ')' count. For "(1.000000 -0.000887 -0.003589) [m]", the
            // components are the three numbers and the unit text is "[m]".
            int _openBracket = str.IndexOf('(');
            int _closeBracket = str.IndexOf(')');

            if ((_openBracket < 0) || (_closeBracket < 0) || (_closeBracket < _openBracket))
            {
                error = Messages.ValueParsingError + ": string is not Vector Value - " + str;
                return false;
            }

            _val = str.Substring(_openBracket + 1, _closeBracket - _openBracket - 1);
            _unit = str.Substring(_closeBracket + 1, str.Length - _closeBracket - 1);

            try
            {
                _unit = _unit.Trim();

                // Repeated spaces are dropped, but exactly three numbers are required.
                string[] _components = _val.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                if ((_components == null) || (_components.Length != 3))
                {
                    error = Messages.ValueParsingError + ": Vector Value components absent - " + str;
                    return false;
                }

                Vector3D _t = Vector3D.NaN;
                for (int i = 0; i < 3; ++i)
                {
                    // Components are filled with 1-based indices 1 to 3.
                    _t[i + 1] = double.Parse(_components[i], culture);
                }

                // A null unit leaves error as set by the converter and returns false.
                Unit _u = StrToUnit(_unit, out error);

                if (_u != null)
                {
                    value = new VectorValue(_u, _t);
                    return true;
                }
            }
            catch (Exception e)
            {
                // Number format errors and converter exceptions end here as a false result
                // carrying the message.
                error = e.Message;
            }
            return false;
        }

        public static bool TryParse(string str, out VectorValue value, out string error)
        {
            return TryParse(str, CultureInfo.CurrentCulture, out value, out error);
        }

        /// <summary>
        /// Method try convert string (american standard representation with dimensions) to ScalarValue.
        /// If operation is fail - its reason is returned in variable error        
        /// </summary>
        /// <param name="str">String value</param>
        /// <returns>Result of parsing</returns>
        public static VectorValue Parse(string str, CultureInfo culture)
        {
            VectorValue _vv = null;
            string _error = null;

            if (TryParse(str, culture, out _vv, out _error))
            {
                return _vv;
            }
            else
            {
                throw new ValueConversionException(_error);
            }
        }

        public static VectorValue Parse(string str)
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
        public static VectorValue operator +(VectorValue x, VectorValue y)
        {
            VectorValue _result = null;
            // Incompatible units give null. y is moved into x's unit through a new holder, and the
            // result keeps x's unit.
            if (Unit.Convertible(x.Unit, y.Unit))
            {
                Unit _unit = x.Unit;
                VectorValue yt = new VectorValue(y.Unit, y.Value);
                yt.Unit = _unit;

                Vector3D xValue = x.Value;
                Vector3D yValue = yt.Value;

                _result = new VectorValue(_unit, xValue + yValue);
            }

            return _result;
        }

        /// <summary>
        /// Subtraction of scalar values
        /// </summary>
        /// <param name="x">X argument</param>
        /// <param name="y">Y argument</param>
        /// <returns>Value of subtraction</returns>
        public static VectorValue operator -(VectorValue x, VectorValue y)
        {
            VectorValue _result = null;
            // Same rules as addition: null for incompatible units, result in x's unit.
            if (Unit.Convertible(x.Unit, y.Unit))
            {
                Unit _unit = x.Unit;
                VectorValue yt = new VectorValue(y.Unit, y.Value);
                yt.Unit = _unit;

                Vector3D xValue = x.Value;
                Vector3D yValue = yt.Value;

                _result = new VectorValue(_unit, xValue - yValue);
            }

            return _result;
        }

        public static VectorValue operator -(VectorValue x)
        {
            VectorValue _result = new VectorValue(x.Unit, -x.Value);
            return _result;
        }

        /// <summary>
        /// Multiplying of scalar values
        /// </summary>
        /// <param name="x">X argument</param>
        /// <param name="y">Y argument</param>
        /// <returns>Value of multiplying</returns>
        public static VectorValue operator *(VectorValue x, VectorValue y)
        {
            // The units multiply. The numbers are combined by Vector3D's own * operator.
            Unit _unit = x.Unit * y.Unit;
            VectorValue _result = new VectorValue(_unit, x.Value * y.Value);
            return _result;
        }

        public static VectorValue operator *(VectorValue x, double y)
        {
            VectorValue _result = new VectorValue(x.Unit, x.Value * y);
            return _result;
        }

        public static VectorValue operator *(double x, VectorValue y)
        {
            VectorValue _result = new VectorValue(y.Unit, x * y.Value);
            return _result;
        }

        public static VectorValue operator *(VectorValue x, Unit y)
        {

            VectorValue _result = new VectorValue(x.Unit * y, x.Value);
            return _result;
        }

        public static VectorValue operator *(Unit x, VectorValue y)
        {
            VectorValue _result = new VectorValue(x * y.Unit, y.Value);
            return _result;
        }

        public static VectorValue operator *(VectorValue x, ScalarValue y)
        {
            VectorValue _result = new VectorValue(x.Unit * y.Unit, x.Value * y.Value);
            return _result;
        }

        public static VectorValue operator *(ScalarValue x, VectorValue y)
        {
            VectorValue _result = new VectorValue(x.Unit * y.Unit, x.Value * y.Value);
            return _result;
        }

        public static VectorValue operator /(VectorValue x, double y)
        {
            // Division by y is multiplication by 1/y. y = 0 gives an infinite factor, not an
            // exception.
            VectorValue _result = x * (1 / y);
            return _result;
        }

        public static VectorValue operator /(VectorValue x, Unit y)
        {
            VectorValue _result = new VectorValue(x.Unit / y, x.Value);
            return _result;
        }

        public static VectorValue operator /(VectorValue x, ScalarValue y)
        {
            // The unit is x's unit over y's unit, and each number is divided by y's number.
            VectorValue _result = new VectorValue(x.Unit / y.Unit, x.Value / y.Value);
            return _result;
        }

        /// <summary>
        /// Operator of equality
        /// </summary>
        /// <param name="x">Vector argument</param>        
        /// <returns>True, if vector values are equal</returns>
        public static bool operator ==(VectorValue x, VectorValue y)
        {
            // Casting to object keeps this operator from calling itself during the null checks.
            if (((object)x == null) && ((object)y == null)) return true;
            if (((object)x == null) || ((object)y == null)) return false;            

            bool result = false;
            try
            {
                // y is converted into x's unit and compared with Vector3D's ==. Incompatible units
                // or any exception give false.
                if (Unit.Convertible(x.Unit, y.Unit))
                {
                    Unit _unit = x.Unit;
                    VectorValue yt = new VectorValue(y.Unit, y.Value);
                    yt.Unit = _unit;

                    Vector3D xd = x.Value;
                    Vector3D yd = yt.Value;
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
        /// <param name="x">Vector argument</param>        
        /// <returns>True, if vector values are not equal</returns>
        public static bool operator !=(VectorValue x, VectorValue y)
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
            VectorValue v = obj as VectorValue;
            if (v == null)
            {
                return false;
            }

            bool result = false;
            try
            {
                // The other value is converted to this value's unit and compared with
                // Vector3D.Equals rather than ==.
                if (Unit.Convertible(v.Unit, Unit))
                {
                    VectorValue cv = new VectorValue(v.Unit, v.Value);
                    cv.Unit = Unit;

                    result = this.Value.Equals(cv.Value);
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
        #endregion

        /// <summary>
        /// Method is used to  get dot product of two vectors represented as physical values
        /// </summary>
        /// <param name="v1">First argument</param>
        /// <param name="v2">Second argument</param>
        /// <returns>Scalar value with unit, which is full for result (ro(u'));</returns>
        public static ScalarValue Dot (VectorValue v1, VectorValue v2)
        {
            // The unit is the product of both units: (1, 2, 3) m · (4, 5, 6) N gives 4 + 10 + 18 =
            // 32 in m·N.
            Unit u = v1.Unit*v2.Unit;
            double val = Vector3D.Dot(v1.Value, v2.Value);
            return new ScalarValue(u, val);
        }        
    }
}
