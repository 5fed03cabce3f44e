/*
 * Wraps a 3x3 Tensor3D together with a Unit so that tensors can be parsed, printed, combined and
 * compared with their units kept in step. Setting Unit through the base class rescales all nine
 * components via ConvertValue. Addition, subtraction and equality rely on that: they copy the
 * right operand, give the copy the left operand's unit, then work on plain Tensor3D values.
 * Products and quotients instead combine the units with Unit operators and the numbers with
 * Tensor3D operators, with no conversion. The indexer and the row and column accessors hand out
 * ScalarValue and VectorValue objects that carry this tensor's unit.
 */
using System;
using System.Globalization;

using Mathematics.LA;

using Physics.Units;

namespace Physics.Values
{
    public sealed class TensorValue : PhysicalValue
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
            // Each component goes through the same Unit.Convert call; the base SetUnit has already
            // stored the new unit before calling this, and only calls it when the two units are
            // convertible.
            value.X11 = Unit.Convert(_from, _to, value.X11);
            value.X12 = Unit.Convert(_from, _to, value.X12);
            value.X13 = Unit.Convert(_from, _to, value.X13);
            value.X21 = Unit.Convert(_from, _to, value.X21);
            value.X22 = Unit.Convert(_from, _to, value.X22);
            value.X23 = Unit.Convert(_from, _to, value.X23);
            value.X31 = Unit.Convert(_from, _to, value.X31);
            value.X32 = Unit.Convert(_from, _to, value.X32);
            value.X33 = Unit.Convert(_from, _to, value.X33);
        }

        /// <summary>
        /// Method is used for string representation of Value
        /// </summary>
        /// <returns>string</returns>
        protected override string ValueToString(CultureInfo culture)
        {
            // The Tensor3D formats its own components in the given culture; the base ToString
            // appends the separator and unit after this text.
            string _result = value.ToString(culture);
            return _result;
        }

        #endregion

        #region Value

        /// <summary>
        /// Class value
        /// </summary>
        private Tensor3D value;

        /// <summary>
        /// Contructor of class
        /// </summary>
        /// <param name="aUnit">Unit for physical value</param>
        /// <param name="aValue">Value</param>
        public TensorValue(Unit aUnit, Tensor3D aTensor) : base(aUnit)
        {
            // Nothing ties aTensor to aUnit here; the components are taken to be already expressed
            // in aUnit.
            value = aTensor;
        }

        /// <summary>
        /// Property is used for setting new value of scalar value
        /// </summary>
        public Tensor3D Value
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
        /// Row and column go straight to the Tensor3D indexer; TryParse fills that indexer with
        /// indices from 1 to 3.
        /// </summary>
        public ScalarValue this[int row, int column]
        {
            get 
            {
                // A new ScalarValue holding a double is returned, so changing its Value afterwards
                // does not write back into this tensor; use the setter for that.
                return new ScalarValue(unit, value[row,column]);
            }
            set 
            {
                // Here value is the incoming ScalarValue, so its number is converted from its own
                // unit into the tensor's unit before storing; a unit that converts into the
                // tensor's unit at a factor of 1/1000 turns 500 into a stored 0.5.
                double val = Unit.Convert(value.Unit, unit, value.Value);
                this.value[row, column] = val;
            }
        }

        /// <summary>
        /// The row comes back labelled with this tensor's unit.
        /// </summary>
        public VectorValue GetRow(int index)
        {
            return new VectorValue(unit, value.GetRow(index));
        }

        public void SetRow(int index, VectorValue row)
        {            
            // The incoming row is rewrapped before its Unit is changed, so the caller's
            // VectorValue keeps its own Unit; assigning the tensor's unit to the wrapper rescales
            // the three components before they are stored.
            VectorValue converted = new VectorValue(row.Unit, row.Value);
            converted.Unit = unit;
            value.SetRow(index, converted.Value);
        }

        public VectorValue GetColumn(int index)
        {            
            return new VectorValue(unit, value.GetColumn(index));
        }

        public void SetColumn(int index, VectorValue column)
        {            
            // Same rewrap and rescale as SetRow, applied to a column.
            VectorValue converted = new VectorValue(column.Unit, column.Value);
            converted.Unit = unit;
            value.SetColumn(index, converted.Value);
        }

        #endregion

        #region String parsing and convertation

        /// <summary>
        /// Method try convert string (american standard representation with dimensions) to ScalarValue.
        /// If operation is fail - its reason is returned in variable error
        /// Example of string (also valid according to )
        /// Tensor Value - (1.000000 0.000000 0.000000 0.000000 -0.554622 0.832163 0.000000 0.832163 0.554622) [T]
        /// </summary>
        /// <param name="str">String value</param>
        /// <param name="value">Result of parsing</param>
        /// <param name="error">Reason of parsing inavailability</param>
        /// <returns>Bool value of parsing success</returns>
        public static bool TryParse(string str, CultureInfo culture, out TensorValue value, out string error)
        {
            // Both outputs are cleared first, so every failure path leaves value null.
            error = null;
            value = null;

            if (string.IsNullOrEmpty(str))
            {
                error = Messages.ValueParsingError + ": empty string";
                return false;
            }

            string _val = string.Empty;
            string _unit = string.Empty;

            // Only the first '(' and the first ')' are used: the text between them holds the
            // numbers and the text after ')' holds the unit, so "(1 0 0 0 1 0 0 0 1) [T]" splits
            // into "1 0 0 0 1 0 0 0 1" and " [T]"; anything before '(' is ignored.
            int _openBracket = str.IndexOf('(');
            int _closeBracket = str.IndexOf(')');

            // A missing bracket, or a ')' before the '(', is rejected before the Substring calls,
            // which would otherwise get a negative length.
            if ((_openBracket < 0) || (_closeBracket < 0) || (_closeBracket < _openBracket))
            {
                error = Messages.ValueParsingError + ": string is not Tensor Value - " + str;
                return false;
            }

            _val = str.Substring(_openBracket + 1, _closeBracket - _openBracket - 1);
            _unit = str.Substring(_closeBracket + 1, str.Length - _closeBracket - 1);

            try
            {
                // Trimming drops the space between ')' and the unit text before it goes to the
                // converter.
                _unit = _unit.Trim();               

                // Splitting on spaces with empty entries removed allows runs of spaces between
                // numbers; tabs and other whitespace do not count as separators here.
                string[] _components = _val.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                // Exactly nine numbers are required, one per component; eight or ten fail with
                // this message.
                if ((_components == null) || (_components.Length != 9))
                {
                    error = Messages.ValueParsingError + ": Tensor Value components absent - " + str;
                    return false;
                }

                // The tensor starts as Tensor3D.NaN and the loop then writes all nine slots.
                Tensor3D _t = Tensor3D.NaN;               
                for (int i = 0; i < 9; ++i)
                {
                    // Components are read row by row: i from 0 to 2 fills row 1, 3 to 5 fills row
                    // 2, 6 to 8 fills row 3; for example i = 5 gives row 5/3+1 = 2 and column
                    // 5%3+1 = 3. A number that does not parse in the culture throws and ends in
                    // the catch below.
                    _t[i / 3 + 1, i % 3 + 1] = double.Parse(_components[i], culture);
                }

                // A null unit means failure, and the error text set by StrToUnit is what the
                // caller receives.
                Unit _u = StrToUnit(_unit, out error);

                if (_u != null)
                {
                    value = new TensorValue(_u, _t);
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a FormatException from double.Parse or one raised while
                // converting the unit, becomes the error text instead of leaving the method.
                error = e.Message;
            }
            return false;
        }

        public static bool TryParse(string str, out TensorValue value, out string error)
        {
            // The current culture decides which decimal separator the numbers must use.
            return TryParse(str, CultureInfo.CurrentCulture, out value, out error);
        }

        /// <summary>
        /// Method try convert string (american standard representation with dimensions) to ScalarValue.
        /// If operation is fail - its reason is returned in variable error        
        /// </summary>
        /// <param name="str">String value</param>
        /// <returns>Result of parsing</returns>
        public static TensorValue Parse(string str, CultureInfo culture)
        {
            TensorValue _tv = null;
            string _error = null;

            // Parse turns a false result into a ValueConversionException carrying the error text
            // from TryParse.
            if (TryParse(str, culture, out _tv, out _error))
            {
                return _tv;
            }
            else
            {
                throw new ValueConversionException(_error);
            }
        }

        public static TensorValue Parse(string str)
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
        public static TensorValue operator +(TensorValue x, TensorValue y)
        {
            // The sum stays null when the two units cannot be converted into each other.
            TensorValue _result = null;
            if (Unit.Convertible(x.Unit, y.Unit))
            {
                Unit _unit = x.Unit;
                // The sum is expressed in x's unit: y is rewrapped, and assigning x's unit to the
                // wrapper rescales its components before they are added, so a component of 1000 in
                // a unit that converts to x's at a factor of 1/1000 adds 1.
                TensorValue yt = new TensorValue(y.Unit, y.Value);
                yt.Unit = _unit;
                
                Tensor3D xValue = x.Value;
                Tensor3D yValue = yt.Value;

                _result = new TensorValue(_unit, xValue + yValue);
            }

            return _result;
        }

        /// <summary>
        /// Subtraction of scalar values
        /// </summary>
        /// <param name="x">X argument</param>
        /// <param name="y">Y argument</param>
        /// <returns>Value of subtraction</returns>
        public static TensorValue operator -(TensorValue x, TensorValue y)
        {
            // Works like addition: null for non-convertible units, and y rescaled into x's unit
            // before subtracting.
            TensorValue _result = null;
            if (Unit.Convertible(x.Unit, y.Unit))
            {
                Unit _unit = x.Unit;
                TensorValue yt = new TensorValue(y.Unit, y.Value);
                yt.Unit = _unit;

                Tensor3D xValue = x.Value;
                Tensor3D yValue = yt.Value;

                _result = new TensorValue(_unit, xValue - yValue);
            }

            return _result;
        }

        public static TensorValue operator -(TensorValue x)
        {
            // Negation keeps the unit and flips only the numbers.
            TensorValue _result = new TensorValue(x.Unit, -x.Value);
            return _result;
        }

        /// <summary>
        /// Multiplying of scalar values
        /// </summary>
        /// <param name="x">X argument</param>
        /// <param name="y">Y argument</param>
        /// <returns>Value of multiplying</returns>
        public static TensorValue operator *(TensorValue x, TensorValue y)
        {
            // The units multiply as units and the numbers through the Tensor3D product, with no
            // conversion between the operands' units.
            Unit _unit = x.Unit * y.Unit;
            TensorValue _result = new TensorValue(_unit, x.Value * y.Value);
            return _result;
        }

        public static TensorValue operator /(TensorValue x, TensorValue y)
        {
            // The unit is the quotient of the two units; what dividing one tensor by another means
            // numerically is left to Tensor3D's division operator.
            Unit _unit = x.Unit / y.Unit;
            Tensor3D _value = x.Value / y.Value;
            TensorValue _result = new TensorValue(_unit, _value);

            return _result;
        }

        public static TensorValue operator *(TensorValue x, double y)
        {
            // Scaling by a plain number leaves the unit unchanged.
            TensorValue _result = new TensorValue(x.Unit, x.Value * y);
            return _result;
        }

        public static TensorValue operator *(double x, TensorValue y)
        {
            TensorValue _result = new TensorValue(y.Unit, x * y.Value);
            return _result;
        }

        public static TensorValue operator *(TensorValue x, Unit y)
        {

            // Multiplying by a bare unit changes only the unit; the numbers stay as they are.
            TensorValue _result = new TensorValue(x.Unit * y, x.Value);
            return _result;
        }

        public static TensorValue operator *(Unit x, TensorValue y)
        {
            TensorValue _result = new TensorValue(x * y.Unit, y.Value);
            return _result;
        }

        public static VectorValue operator *(TensorValue x, VectorValue y)
        {
            // The vector result's unit is the product of the two units, and its numbers come from
            // the Tensor3D-by-Vector3D product.
            VectorValue _result = new VectorValue(x.Unit * y.Unit, x.Value * y.Value);
            return _result;
        }

        public static VectorValue operator *(VectorValue x, TensorValue y)
        {
            // The vector comes first here, so the Vector3D-by-Tensor3D product is the one used.
            VectorValue _result = new VectorValue(x.Unit * y.Unit, x.Value * y.Value);
            return _result;
        }

        public static TensorValue operator *(TensorValue x, ScalarValue y)
        {
            // The scalar's number scales the tensor's numbers and its unit multiplies the tensor's
            // unit.
            TensorValue _result = new TensorValue(x.Unit * y.Unit, x.Value * y.Value);
            return _result;
        }

        public static TensorValue operator *(ScalarValue x, TensorValue y)
        {
            TensorValue _result = new TensorValue(x.Unit * y.Unit, x.Value * y.Value);
            return _result;
        }

        public static TensorValue operator /(TensorValue x, double y)
        {
            // Division by a number is done as multiplication by its reciprocal, so y = 0 gives an
            // infinite factor rather than an exception.
            TensorValue _result = x * (1 / y);
            return _result;
        }

        /// <summary>
        /// Division of scalar values
        /// </summary>
        /// <param name="x">X argument</param>
        /// <param name="y">Y argument</param>
        /// <returns>Value of division</returns>
        public static TensorValue operator /(double x, TensorValue y)
        {
            // The unit is 1 divided by y's unit, with the 1 first cast to Unit so that Unit's
            // division operator applies.
            TensorValue _result = new TensorValue((Unit)1d / y.Unit, x / y.Value);

            return _result;
        }

        public static TensorValue operator /(TensorValue x, Unit y)
        {
            // Dividing by a bare unit changes only the unit.
            TensorValue _result = new TensorValue(x.Unit / y, x.Value);
            return _result;
        }

        public static TensorValue operator /(Unit x, TensorValue y)
        {
            // The numbers come from 1 / y.Value in Tensor3D, while the unit is x divided by y's
            // unit.
            TensorValue _result = new TensorValue(x / y.Unit, 1 / y.Value);
            return _result;
        }


        public static TensorValue operator /(TensorValue x, ScalarValue y)
        {
            // The scalar's number divides the tensor's numbers through Tensor3D's tensor-by-double
            // division.
            Unit _unit = x.Unit / y.Unit;
            Tensor3D _value = x.Value / y.Value;
            TensorValue _result = new TensorValue(_unit, _value);

            return _result;
        }

        public static TensorValue operator /(ScalarValue x, TensorValue y)
        {
            // With the scalar first, the numbers are whatever Tensor3D defines for a double
            // divided by a tensor.
            Unit _unit = x.Unit / y.Unit;
            Tensor3D _value = x.Value / y.Value;
            TensorValue _result = new TensorValue(_unit, _value);

            return _result;
        }

        public static VectorValue operator /(VectorValue x, TensorValue y)
        {
            Unit _unit = x.Unit / y.Unit;
            // The units divide, and the numbers come from Vector3D's division by a Tensor3D.
            Vector3D _value = x.Value / y.Value;
            VectorValue _result = new VectorValue(_unit, _value);
            return _result;
        }

        public static TensorValue operator ^(TensorValue x, int exponent)
        {
            // The unit is raised to the same integer power that Tensor3D.Power applies to the
            // numbers, so exponent 2 turns a unit u into u^2.
            Unit _unit = x.Unit ^ exponent;
            TensorValue _result = new TensorValue(_unit, x.Value.Power(exponent));

            return _result;
        }

        public static bool operator ==(TensorValue x, TensorValue y)
        {
            // Two nulls are equal and a single null is not; the casts to object keep these checks
            // from calling this operator again.
            if (((object)x == null) && ((object)y == null)) return true;
            if (((object)x == null) || ((object)y == null)) return false;
            
            bool result = false;
            try
            {
                // Non-convertible units give false; otherwise y is rescaled into x's unit and the
                // Tensor3D == operator compares the numbers, with any exception along the way
                // treated as not equal.
                if (Unit.Convertible(x.Unit, y.Unit))
                {
                    Unit _unit = x.Unit;
                    TensorValue yt = new TensorValue(y.Unit, y.Value);
                    yt.Unit = _unit;

                    Tensor3D xd = x.Value;
                    Tensor3D yd = yt.Value;
                    result = (xd == yd);
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        public static bool operator !=(TensorValue x, TensorValue y)
        {
            return !(x == y);
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a TensorValue, including null, is unequal.
            TensorValue v = obj as TensorValue;
            if (v == null)
            {
                return false;
            }

            bool result = false;
            try
            {
                if (Unit.Convertible(v.Unit, Unit))
                {
                    // The rewrapped copy receives this value's unit, so obj's own Unit stays as it
                    // was before Tensor3D.Equals compares the numbers.
                    TensorValue cv = new TensorValue(v.Unit, v.Value);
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
            // The base hash depends only on the unit's dimension, not on the nine numbers.
            return base.GetHashCode();
        }

        #endregion
        
        /// <summary>
        /// Operator TRANSPOSE
        /// </summary>
        /// <returns>Value of transposed tensor</returns>
        public TensorValue Transposed()
        {
            // Transposing only moves components, so the unit stays the same.
            return new TensorValue(unit, value.Transposed());
        }

        /// <summary>
        /// Operator INVERT
        /// </summary>
        /// <returns>Value of inversed tensor</returns>
        public TensorValue Inversed()
        {
            Tensor3D _res;
            // Tensor3D.Inversed writes the inverse into _res, and the unit becomes this unit to
            // the power -1, so a tensor in a unit u inverts into one in u^-1.
            value.Inversed(out _res);
            return new TensorValue(unit ^ -1, _res);
        }
    }
}
