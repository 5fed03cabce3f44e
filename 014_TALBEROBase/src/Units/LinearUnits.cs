using System;

namespace TALBERO.Base.Units {
    /// <summary>
    /// Abstract class representing a conventional scale (such as metric or English unit measurements).
    /// </summary>
    /// <remarks>
    /// Scale units are converted by multiplying the value by a given factor, relative to a base unit.
    /// For example meters are converted to millimeters by multiplying by 1000 (1 meter = 1000 millimeters).
    /// Note that in this example meter is being used as the base unit.
    /// </remarks>
    public abstract class LinearUnit : UnitBase {
        #region Methods

        /// <summary>
        /// Converts the value in this unit into the base type value.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Value converted to its base type. By default the method returns the same value.</returns>
        protected override double ToBase(double value) {
            // The offset is added after scaling, so with Delta 0 and Factor 1000 the value 3
            // becomes 3000 in the base unit.
            return this.Delta + this.Factor * value;
        }

        /// <summary>
        /// Converts the value in the base unit type to this unit.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Value converted to theal unit. By default the method returns the same value.</returns>
        protected override double FromBase(double value) {
            // This is the inverse of ToBase, which needs Factor not zero; with a zero factor the
            // result is infinity or NaN.
            return (value - this.Delta) / this.Factor;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the unit offset.
        /// </summary>
        public abstract double Delta { get; }

        /// <summary>
        /// Gets the unit factor.
        /// </summary>
        public abstract double Factor { get; }
        #endregion
    }

    /// <summary>
    /// Represents a subdivision of a conventional scale.
    /// </summary>
    /// <remarks>
    /// Values are converted to the base type of the subdivision.
    /// </remarks>
    public class LinearSubunit : LinearUnit {
        /// <summary>
        /// The wrapped unit supplies Delta, Factor, Name, Symbol and Plural, so it must not be null
        /// when any of them is read.
        /// </summary>
        private LinearUnit unit;
        private UnitPrefix prefix;

        /// <summary>
        /// Initializes a new instance of the LinearSubunit class based on the unit and preffix.
        /// </summary>
        /// <param name="prefix">Unit prefix, eg kilo, deci, mili, etc.</param>
        /// <param name="unit">Unit base type.</param>
        public LinearSubunit(UnitPrefix prefix, LinearUnit unit) {
            // Neither argument is checked here; a null prefix or unit shows up later as a
            // NullReferenceException when a property is read.
            this.prefix = prefix;
            this.unit = unit;
        }
        #region Properties

        /// <summary>
        /// Gets the unit measurement offset.
        /// </summary>
        public override double Delta {
            get { return this.unit.Delta; }
        }

        /// <summary>
        /// Gets the factor represented by the scale.
        /// </summary>
        public override double Factor {
            // The factors multiply, so a Kilo subunit of Kiloherz gets 1000 * 1000 = 1000000, the
            // same Factor as Megaherz.
            get { return this.unit.Factor * this.prefix.Value; }
        }

        /// <summary>
        /// Gets the name of the subdivision.
        /// </summary>
        public override string Name {
            // The unit name is lowercased so the result reads as one word, such as "Kilo" with
            // "Herz" giving "Kiloherz".
            get { return this.prefix.Prefix + this.unit.Name.ToLowerInvariant(); }
        }

        /// <summary>
        /// Gets the symbol of the subdivision.
        /// </summary>
        public override string Symbol {
            // The symbols are joined with no case change, so Kilo and Herz give "KHz".
            get { return this.prefix.Symbol + this.unit.Symbol; }
        }

        /// <summary>
        /// Gets the name of the unit in plural form.
        /// </summary>
        public override string Plural {
            // The plural is built the same way as Name, with the unit plural lowercased after the
            // English prefix name.
            get { return this.prefix.Prefix + this.unit.Plural.ToLowerInvariant(); }
        }
        #endregion
    }
}
