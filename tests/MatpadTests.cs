/*
 * Checks the MATPAD view model of an isotropic solid from two sides: setting density directly and
 * through the property grid's type descriptor, and the attributes that place its properties in
 * grid categories. The first test records PropertyChanged names to show that a density change also
 * raises a heat diffusivity notice. It also shows that a refused unit leaves both the value and
 * the notices untouched. The second test reads name and category attributes by reflection, then
 * builds the grid's PropertyCollection to see which properties it shows.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using MATPAD;
using Physics.Materials;
using Physics.Units;
using Physics.Values;
using TALBERO.Base;
using TALBERO.WPF.PropertyGrid;
using Xunit;

namespace Tests
{
    public class MatpadTests
    {
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        [Fact]
        public void DensityTakesConvertibleUnitsRefusesOthersAndMovesDiffusivity()
        {
            // si is a separate bare solid used only for the units of its C, K, Rho and Alpha, so
            // the values can be set and checked in those units.
            IsotropicSolid si = new IsotropicSolid();
            IsotropicSolidViewModel steel = new IsotropicSolidViewModel(new IsotropicSolid());
            steel.HeatCapacity = new ScalarValue(si.C.Unit, 460);
            steel.HeatConductivity = new ScalarValue(si.K.Unit, 46);
            List<string> changed = new List<string>();
            // Subscribed after heat capacity and conductivity are set, so only the density step
            // and what follows it is recorded.
            steel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            steel.Density = ScalarValue.Parse("7.85 g/cm^3", inv);
            // 7.85 g/cm^3 times 1000 gives 7850, the number expected once converted into the bare
            // solid's density unit.
            Assert.Equal(7850, Unit.Convert(steel.Density.Unit, si.Rho.Unit, steel.Density.Value), 9);
            Assert.Equal(new[] { "Density", "HeatDiffusivity" }, changed);
            // Diffusivity is conductivity over density times heat capacity: 46 / (7850 × 460) ≈
            // 1.27e-5, compared to 15 decimal places.
            Assert.Equal(46.0 / (7850 * 460), Unit.Convert(steel.HeatDiffusivity.Unit, si.Alpha.Unit, steel.HeatDiffusivity.Value), 15);

            // The grid's Property.Value ends in the descriptor's SetValue: a length is refused there.
            PropertyDescriptor density = TypeDescriptor.GetProperties(steel)["Density"];
            // A length cannot be converted to a density, so the setter throws; the next two
            // assertions show the old value stays and no third change notice is raised.
            Assert.Throws<UnitsUnconvertibleException>(() => density.SetValue(steel, ScalarValue.Parse("5 m", inv)));
            Assert.Equal("7.85 g/cm^3", steel.Density.ToString(inv));
            Assert.Equal(2, changed.Count);
        }

        [Fact]
        public void EightPropertiesInThreeCategoriesNamedFromMatpadResources()
        {
            // Read one attribute type at a time: the six ScalarValue properties also carry
            // [Converter(typeof(ScalarValueConverter))], a WPF IValueConverter that cannot load here.
            string[] rows = typeof(IsotropicSolidViewModel).GetProperties()
                .Where(p => p.IsDefined(typeof(NameAttribute), false))
                .Select(p => ((CategoryAttribute)p.GetCustomAttributes(typeof(CategoryPropertyAttribute), false)[0]).Category
                    + ": " + ((NameAttribute)p.GetCustomAttributes(typeof(NameAttribute), false)[0]).DisplayName)
                .OrderBy(r => r).ToArray();
            // The rows are sorted as plain strings, so the categories come out as General,
            // Structural, Thermal, with each category's names in alphabetical order.
            Assert.Equal(new[] { "General: Density", "General: Name", "General: State", "Structural: Poisson", "Structural: Young",
                "Thermal: Heat Capacity", "Thermal: Heat Conductivity", "Thermal: Heat Diffusivity" }, rows);

            // The grid's own collection: Data (no Name attribute) is left out, Name and State are under General.
            PropertyCollection grid = new PropertyCollection(new IsotropicSolidViewModel(new IsotropicSolid()));
            PropertyCategory general = grid.Items.OfType<PropertyCategory>().Single(c => c.Category == "General");
            Assert.Contains(general.Items.OfType<Property>(), p => p.Name == "Name");
            Assert.Contains(general.Items.OfType<Property>(), p => p.Name == "State");
            Assert.DoesNotContain(grid.Items.OfType<Property>(), p => p.Name == "Data");
        }
    }
}
