using System;
using System.Globalization;

using Physics.Units;

namespace Physics.Values
{
    /// <summary>
    /// Class of physical value, which can be represented as Scalar, Vector or Tensor
    /// </summary>
    public abstract class PhysicalValue
    {
        #region Common utilities

        protected Unit unit;
        /// <summary>
        /// Shared by every value for unit text in both directions. When set to null, formatting
        /// falls back to Unit.ToString and unit parsing always fails.
        /// </summary>
        public static UnitConverter UnitConverter = new UnitConverter();

        /// <summary>
        /// Method is used for recounting of physical values when Value setting is performed
        /// and Unit is finding alteration.
        /// His presence is explained by effectiveness desires: sometimes the direct counting is the simpliest
        /// </summary>
        /// <param name="_from">Unit from</param>
        /// <param name="_to">Unit to</param>
        protected abstract void ConvertValue(Unit _from, Unit _to);

        /// <summary>
        /// Method is used for string representation of Value
        /// </summary>
        /// <returns>string</returns>
        protected abstract string ValueToString(CultureInfo culture);

        /// <summary>
        /// Property is used for unit setting for physical value.
        /// On alteration of unit the value is recounting in correspond with a new unit
        /// </summary>
        public virtual Unit Unit
        {
            get
            {
                return unit;
            }
            set
            {
                SetUnit(value);
            }
        }

        /// <summary>
        /// A unit that is not convertible from the current one is ignored, and the value keeps its
        /// old unit and numbers. The first assignment, made while no unit is set, is taken as is
        /// with no conversion.
        /// </summary>
        protected virtual void SetUnit(Unit value)
        {
            if (unit != null)
            {
                if (Unit.Convertible(unit, value))
                {                    
                    // The field is switched before the numbers are recomputed. ConvertValue
                    // receives both units as arguments, and the overrides use only those
                    // arguments.
                    Unit _prev = unit;
                    unit = value;
                    ConvertValue(_prev, value);
                }
            }
            else
            {
                unit = value;
            }
        }

        /// <summary>
        /// Contructor of class
        /// </summary>
        /// <param name="aUnit">Unit for physical value</param>
        public PhysicalValue(Unit aUnit)
        {
            unit = aUnit;
        }
               
        /// <summary>
        /// Method converts value of physical value and its unit to
        /// string representation in the specified culture
        /// </summary>
        /// <param name="culture">Specified current culture</param>
        /// <returns>String of value and unit</returns>
        public string ToString(CultureInfo culture)
        {
            string _unit;
            // Dimensionless values print as the bare number, with no separator.
            if (unit != null && unit.Dimension != Dimension.Dimensionless)
            {
                _unit = UnitToString(culture);
            }
            else
            {
                _unit = string.Empty;
            }

            string _separator = string.Empty;
            // The separator and the unit are appended only when the unit text is non-empty.
            if (!string.IsNullOrEmpty(_unit))
            {
                _separator = Symbols.UnitSeparationSign.ToString() + _unit;
            }

            return ValueToString(culture) + _separator;
        }

        /// <summary>
        /// Values that Equals finds equal have convertible units, and so the same non-virtual
        /// dimension slots; only those slots make the hash, since Equals allows a tolerance on the
        /// numbers.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            if (unit != null)
            {
                int[] exponents = unit.Dimension.Exponents;
                for (int i = 1; i < exponents.Length; i++)
                {
                    if (!Dimension.IsVirtual((PhysicalDimension)i))
                    {
                        hash = unchecked(hash * 31 + exponents[i]);
                    }
                }
            }
            return hash;
        }

        /// <summary>
        /// Uses the current culture, like the Parse and TryParse overloads that take no culture.
        /// </summary>
        public override string ToString()
        {
            return ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Method converts Unit value and Prefix value to string representation of unit with dimensions
        /// </summary>
        /// <param name="culture">Specified current culture</param>
        /// <returns>String representation of unit</returns>
        protected virtual string UnitToString(CultureInfo culture)
        {
            if (unit != null)
            {
                string _error = null;
                string _unit = null;

                if (UnitConverter != null)
                {
                    _unit = UnitConverter.ConvertToString(unit, out _error);
                }
                else
                {
                    _unit = unit.ToString();
                }

                // The converter reports errors through the out string, not as an exception, so
                // they are raised here as ValueConversionException.
                if (!string.IsNullOrEmpty(_error))
                {
                    throw new ValueConversionException(Messages.UnitConversionError + ": " + _error);
                }

                return _unit;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Method converts string to unit (for example: "2.0 kg m s-2") to ScalarValue
        /// with Value Unit
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        protected static Unit StrToUnit(string str, out string error)
        {
            Unit _unit = null;
            error = null;

            // Returns the converter's result, which may be null with error set. Callers test the
            // unit for null.
            if (UnitConverter != null)
            {
                return UnitConverter.ConvertString(str, out error);
            }
            else
            {
                error = Messages.UnitConversionError + ": no converter available";
            }

            return _unit;
        }

        #endregion
    }
}
