/*
 * Exercises the Physics library: parsing unit text into Unit objects with dimensions and
 * conversion factors, and temperature units with offsets. It also covers arithmetic and printing
 * of scalar, vector and tensor values, and the isotropic solid whose diffusivity is derived from
 * its other three properties. Dimensions are built from base dimensions with *, / and ^ and
 * compared with ==.
 */
using System.Globalization;
using Physics;
using Physics.Materials;
using Physics.Units;
using Physics.Values;
using Xunit;

namespace Tests
{
    public class PhysicsTests
    {
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        [Fact]
        public void UnitTextParsesAndConverts()
        {
            UnitConverter c = new UnitConverter();
            string error;
            Unit energy = c.ConvertString("kg m^2/s^2", out error);
            // On success the error output is the empty string.
            Assert.Equal("", error);
            Assert.True(Dimension.Mass * (Dimension.Length ^ 2) / (Dimension.Time ^ 2) == energy.Dimension);
            // Converting 1 mm into metres gives 0.001; km below gives 1000.
            Assert.Equal(0.001, Unit.Convert(c.ConvertString("mm", out error), new Metre(), 1), 12);
            Assert.True(Dimension.Dimensionless / Dimension.Time == c.ConvertString("1/s", out error).Dimension);
            Assert.Equal(1000, Unit.Convert(c.ConvertString("km", out error), new Metre(), 1), 9);
            // One unknown token fails the whole text: ConvertString returns null, and the error is
            // UnknownUnit, a space, then the token.
            Assert.Null(c.ConvertString("kg xy", out error));
            Assert.Equal(ConverterConstants.UnknownUnit + " xy", error);
            // Direct and Inverse of this ExponentUnit built on Celsius must undo each other,
            // checked at 25.
            ExponentUnit celsius2 = new ExponentUnit(new Celsius(), 1, null, 2);
            Assert.Equal(25, celsius2.Inverse(celsius2.Direct(25)), 9);
        }

        [Fact]
        public void FahrenheitAndIrradianceConstants()
        {
            // 212 °F maps to 100 °C, which needs both the 32 offset and the 5/9 scale: (212 − 32)
            // × 5/9 = 100.
            Assert.Equal(100, Unit.Convert(new Fahrenheit(), new Celsius(), 212), 9);
            Assert.True(Dimension.Mass / (Dimension.Time ^ 3) == new Physics.Quantities.Irradiance().Dimension);
        }

        [Fact]
        public void ValuesParseComputeAndPrint()
        {
            // The sum keeps the left operand's unit, so 1 km + 500 m prints as 1.5 km.
            ScalarValue sum = ScalarValue.Parse("1 km", inv) + ScalarValue.Parse("500 m", inv);
            Assert.Equal("1.5 km", sum.ToString(inv));
            VectorValue v = VectorValue.Parse("(1 2 3) m", inv) * 2.0;
            Assert.Equal("(2 4 6) m", v.ToString(inv));
            TensorValue t = TensorValue.Parse("(1 0 0 0 2 0 0 0 3) s", inv);
            Assert.Equal("(2 0 0 0 4 0 0 0 6) s", (t + t).ToString(inv));
            ScalarValue bad;
            string error;
            Assert.False(ScalarValue.TryParse("12 parsec", inv, out bad, out error));
            Assert.Equal(ConverterConstants.UnknownUnit + " parsec", error);
            // Vector text needs its components in parentheses; without them Parse throws
            // ValueConversionException.
            Assert.Throws<ValueConversionException>(() => VectorValue.Parse("1 2 3 m", inv));
            // A value with no unit prints as its number alone.
            Assert.Equal("5", new ScalarValue(null, 5).ToString(inv));
            // 1 km and 1000 m must hash alike, so the hash cannot depend on the unit the value was
            // written in.
            Assert.Equal(ScalarValue.Parse("1 km", inv).GetHashCode(), ScalarValue.Parse("1000 m", inv).GetHashCode());
        }

        [Fact]
        public void IsotropicSolidDiffusivityFollowsRhoCK()
        {
            IsotropicSolid s = new IsotropicSolid();
            s.Rho = new ScalarValue(s.Rho.Unit, 8000);
            s.C = new ScalarValue(s.C.Unit, 500);
            s.K = new ScalarValue(s.K.Unit, 40);
            // 40 / (8000 × 500) = 1e-5, read from Alpha after Rho, C and K were each replaced.
            Assert.Equal(40.0 / (8000 * 500), s.Alpha.Value, 15);
            Assert.True((Dimension.Length ^ 2) / Dimension.Time == s.Alpha.Unit.Dimension);
        }
    }
}
