/*
 * Unit tests for TALBERO.Base: length unit lookup and conversion, interpolation over gaps,
 * smoothing of a short series, dispersion with NaN, disposal of a huge array, a Fourier round trip
 * with spectrum energy, plugin class registration and a collection with unique names. The small
 * plugin and named types below are fixtures for the last two tests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TALBERO.Base;
using TALBERO.Base.Algorithms;
using TALBERO.Base.Algorithms.Interpolation;
using TALBERO.Base.Units;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A hierarchy for ClassManager: two concrete subclasses, an abstract level between, and one
    /// class marked Unregisterable, so the test can show which kinds are registered.
    /// </summary>
    public abstract class PluginBase { }
    public class PluginA : PluginBase { }
    public abstract class PluginAbstract : PluginBase { }
    public class PluginB : PluginAbstract { }
    [Unregisterable]
    public class PluginHidden : PluginBase { }

    /// <summary>
    /// The least an element of UniqueNameCollection needs; the tests use only its settable Name.
    /// </summary>
    public class NamedItem : IName, INotifyPropertyChanged
    {
        public string Name { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    // ClassManager logs the types it cannot load to the shared settings folder.
    [Collection("GlobalData")]
    public class TalberoBaseTests
    {
        [Fact]
        public void LengthUnitsBySymbolConvert()
        {
            LengthUnit cm = LengthUnits.GetUnitBySymbol("cm");
            LengthUnit m = LengthUnits.GetUnitBySymbol("m");
            Assert.IsType<Centimeter>(cm);
            Assert.IsType<Millimeter>(LengthUnits.GetUnitBySymbol("mm"));
            // 250 cm are 2.5 m.
            Assert.Equal(2.5, UnitBase.Convert(cm, m, 250), 12);
            // An unknown symbol gives null rather than an exception, while mixing length and time
            // units throws.
            Assert.Null(LengthUnits.GetUnitBySymbol("parsec"));
            Assert.Throws<UnitsNotCompatibleException>(() => UnitBase.Convert(cm, TimeUnits.Microsecond, 1));
        }

        [Fact]
        public void LineInterpolationFillsBetweenDefinedPoints()
        {
            var x = new SortedCollection<double>(new double[] { 0, 1, 2, 3 }).AsReadOnly();
            var y = new double?[] { 0, 2, null, 6 };
            var at = new SortedCollection<double>(new double[] { 0.5, 1.5, 2.5, 3 }).AsReadOnly();
            // At 0.5 the points 0 and 2 give 1. At 1.5 and 2.5 the interval touches the undefined
            // point at 2, so they stay null. 3 is a defined point and gives 6.
            Assert.Equal(new double?[] { 1, null, null, 6 }, new LineInterpolationNullable(x, y).GetValues(at));
        }

        [Fact]
        public void SmoothingSeriesShorterThanHalfTheWindow()
        {
            Smoothing smoothing = new Smoothing(5, SmoothMethod.AverageArithmetic);
            double?[] two = smoothing.ApplyFor(Array.AsReadOnly(new double?[] { 0, 1 }));
            // Two points with a window of 5 give the pinned values 2/3 and 1/3, not the plain mean
            // 0.5, so this test fixes how a series shorter than half the window is handled.
            Assert.Equal(2.0 / 3, two[0].Value, 12);
            Assert.Equal(1.0 / 3, two[1].Value, 12);
        }

        [Fact]
        public void DispersionLeavesOutNaN()
        {
            // Without the NaN the values are 1 and 3 with mean 2, and the squared deviations 1 + 1
            // = 2 divided by the count 2 give 1; so the NaN is skipped and the divisor is n, not n
            // - 1.
            Assert.Equal(1, Arrays.Dispersion(new double[] { 1, double.NaN, 3 }), 12);
        }

        [Fact]
        public void HugeArrayWithoutFileDisposes()
        {
            HugeArrayInt array = new HugeArrayInt(true);
            array.Dispose();
            // After Dispose the count is 0.
            Assert.Equal(0, array.Count);
        }

        [Fact]
        public void FourierRoundTripAndSpectrumPeak()
        {
            // 64 samples of a unit sine with period 8 (frequency bin 8) plus a quarter-amplitude
            // cosine with period 32 (bin 2).
            double[] data = Enumerable.Range(0, 64).Select(i => Math.Sin(2 * Math.PI * i / 8) + 0.25 * Math.Cos(2 * Math.PI * i / 32)).ToArray();
            double[] back = FastFourierTransform.DoInverse(FastFourierTransform.DoDirect(data));
            for (int i = 0; i < data.Length; i++)
                Assert.Equal(data[i], back[i], 9);

            Spectrum s = new Spectrum(1);
            Assert.True(s.Build(data));
            // The band runs from 7 to 9 frequency steps around the sine. The sine's mean power is
            // 0.5 and the cosine's is 0.03125, so about 94% of the energy should lie in the band,
            // above the 0.9 bound.
            double peak = 8 * s.FrequencyStep;
            double band = s.Energy(new TALBERO.Base.Range(peak - s.FrequencyStep, peak + s.FrequencyStep));
            Assert.True(band > 0.9 * s.Energy());
        }

        [Fact]
        public void ClassManagerRegistersConcreteSubclasses()
        {
            ClassManager manager = new ClassManager();
            manager.RegisterClassHierarchy(typeof(PluginBase), false);
            // Only PluginA and PluginB come back: the abstract classes and the Unregisterable one
            // are left out. The list is sorted by name so the check does not depend on
            // registration order.
            Assert.Equal(new[] { typeof(PluginA), typeof(PluginB) }, manager.Classes.OrderBy(t => t.Name));
            // CreateInstance takes an index into Classes.
            Assert.IsType<PluginA>(manager.CreateInstance(manager.Classes.IndexOf(typeof(PluginA))));
        }

        [Fact]
        public void UniqueNameCollectionRefusesDuplicate()
        {
            UniqueNameCollection<NamedItem> items = new UniqueNameCollection<NamedItem>();
            items.Add(new NamedItem { Name = "GR" });
            // A second "GR" throws InvalidOperationException naming the duplicate, and an empty
            // name throws ArgumentException; neither item is added.
            InvalidOperationException e = Assert.Throws<InvalidOperationException>(() => items.Add(new NamedItem { Name = "GR" }));
            Assert.Contains("GR", e.Message);
            Assert.Throws<ArgumentException>(() => items.Add(new NamedItem { Name = "" }));
            Assert.Single(items);
            items.Add(new NamedItem { Name = "SP" });
            // Replacing an item through the indexer is checked as well: putting "GR" at index 1
            // fails because index 0 already holds that name.
            Assert.Throws<InvalidOperationException>(() => items[1] = new NamedItem { Name = "GR" });
        }
    }
}
