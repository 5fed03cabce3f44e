/*
 * Builds a small well log as the file readers do and checks it in memory, through GlobalData's
 * project save and read, and against Depth's comparison and search rules. BuildLog uses four
 * depths 0.5 apart, two curves both named GR (one with a NaN gap), a three-value 2-D wave channel
 * and one parameter. AddCanal and AddObservation are expected to make duplicate names unique. The
 * class belongs to the GlobalData collection, so xUnit does not run it in parallel with other
 * classes in that collection that use the singleton. The tests that use GlobalData clear it first.
 */
using System;
using System.IO;
using System.Linq;
using TALBERO.Base;
using TALBERO.Data;
using Xunit;

namespace Tests
{
    [Collection("GlobalData")]
    public class TalberoDataTests
    {
        /// <summary>
        /// Copies the numbers one at a time into a new CurveValues through Add.
        /// </summary>
        internal static CurveValues Values(params double[] values)
        {
            CurveValues result = new CurveValues();
            foreach (double v in values)
                result.Add(v);
            return result;
        }

        internal static WellLog BuildLog(string name)
        {
            DepthCollection depths = new DepthCollection(new double[] { 100, 100.5, 101, 101.5 });
            WellLog log = new WellLog(name);
            log.AddCanal(new Curve("GR", depths, Values(10, 20, double.NaN, 40)));
            // A second curve also named GR; the tests expect AddCanal to give it another name, and
            // after a save GR1 is expected.
            log.AddCanal(new Curve("GR", depths, Values(1, 2, 3, 4)) { Units = "API" });
            // 3 matches the three values in each row added below, where row i is i, i + 0.5 and
            // −i.
            Channel2DValues wave = new Channel2DValues(3);
            for (int i = 0; i < 4; i++)
                wave.Add(new double[] { i, i + 0.5, -i });
            log.AddCanal(new Channel2D("WAVE", depths, wave, new WaveSignal()));
            log.Parameters.Add(new Parameter<object>("WELL", "W-1"));
            return log;
        }

        [Fact]
        public void WellLogBuiltAsReadersDo()
        {
            WellLog log = BuildLog("LOG");
            Assert.Equal(3, log.CanalSet.Count);
            Assert.NotEqual(log.CanalSet[0].Name, log.CanalSet[1].Name);
            Curve gr = (Curve)log.CanalSet[0];
            Assert.Equal(20, gr.ValueSet[1]);
            Assert.True(double.IsNaN(gr.ValueSet[2]));
            Assert.Equal(4, ((Channel2D)log.CanalSet[2]).ValueSet.Count);
            // Only checks that the property grid can wrap a curve.
            Assert.NotNull(TALBERO.WPF.PropertyGrid.ObjectPropertyWrapper.CreateWrapper(gr));
            GlobalData.Instance.Clear();
            GlobalData.Instance.AddObservation(log);
            // A second log also named LOG; GlobalData is expected to give one of the two a
            // different name.
            GlobalData.Instance.AddObservation(BuildLog("LOG"));
            Assert.NotEqual(GlobalData.Instance.WellLogs[0].Name, GlobalData.Instance.WellLogs[1].Name);
            GlobalData.Instance.Clear();
        }

        [Fact]
        public void ProjectSavesAndReadsBack()
        {
            GlobalData.Instance.Clear();
            GlobalData.Instance.AddObservation(BuildLog("LOG"));
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string message;
            // The message goes in as the assertion text, so a failed save reports its reason.
            Assert.True(GlobalData.SaveData(path, out message), message);
            GlobalData.Instance.Clear();
            Assert.True(GlobalData.ReadData(path, out message), message);
            File.Delete(path);

            WellLog log = GlobalData.Instance.WellLogs[0];
            Assert.Equal("LOG", log.Name);
            // The duplicate GR comes back as GR1, so the renaming was stored in the file.
            Assert.Equal(new[] { "GR", "GR1", "WAVE" }, log.CanalSet.Select(c => c.Name).ToArray());
            // Depths are compared through Meter to 9 decimal places.
            Assert.Equal(100.5, log.CanalSet[0].DepthSet[1].Meter, 9);
            Assert.Equal(40, ((Curve)log.CanalSet[0]).ValueSet[3]);
            Assert.Equal("API", log.CanalSet[1].Units);
            Channel2D wave = (Channel2D)log.CanalSet[2];
            Assert.IsType<WaveSignal>(wave.Kind);
            // Row 2 of the wave is 2, 2.5 and −2, from the loop in BuildLog.
            Assert.Equal(new double[] { 2, 2.5, -2 }, wave.ValueSet.GetSamples(2));
            Assert.Equal("W-1", log.Parameters[0].Value);
            GlobalData.Instance.Clear();

            // Text that is not a project makes ReadData return false.
            File.WriteAllText(path, "not a project");
            Assert.False(GlobalData.ReadData(path, out message));
            File.Delete(path);
        }

        [Fact]
        public void DepthsCompareToTheMillimetre()
        {
            // 1.0004 and 1.0001 must compare equal, while 1.002 must be above 1.001.
            Assert.True(new Depth(1.0004) == new Depth(1.0001));
            Assert.True(new Depth(1.002) > new Depth(1.001));
            // IncorrectDepth prints as empty text.
            Assert.Equal("", Depth.IncorrectDepth.ToString());
            Assert.Equal(new Depth(12.5), new DepthTypeConverter().ConvertFrom(null, System.Globalization.CultureInfo.InvariantCulture, "12.5"));
            DepthCollection depths = new DepthCollection(new double[] { 100, 100.5, 101, 101.5 });
            // 100.7 lies between 100.5 and 101: the bottom index is 2 (101) and the top index is 1
            // (100.5). The nearest is 1, since 0.2 is less than 0.3.
            Assert.Equal(2, depths.FindBottomDepthIndex(new Depth(100.7)));
            Assert.Equal(1, depths.FindTopDepthIndex(new Depth(100.7)));
            Assert.Equal(1, depths.FindNearestDepthIndex(new Depth(100.7)));
            // An exact hit gives its own index: 102 is index 2 as top, and 108 below is index 1 as
            // bottom.
            Assert.Equal(2, new DepthCollection(new double[] { 100, 101, 102, 110 }).FindTopDepthIndex(new Depth(102)));
            Assert.Equal(1, new DepthCollection(new double[] { 100, 108, 109, 110 }).FindBottomDepthIndex(new Depth(108)));
            Assert.True(depths.CheckMonotone());
            DepthCollection unordered = new DepthCollection(new double[] { 100, 101, 100.5 });
            Assert.False(unordered.CheckMonotone());
            // For the same unordered set, CheckMonotone returns false while TestMonotone throws.
            Assert.Throws<DepthSetMonotoneException>(() => unordered.TestMonotone());
        }
    }
}
