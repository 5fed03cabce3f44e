using System;
using System.IO;
using FEM.Core;
using TALBERO.Base;
using TALBERO.Data;
using WLDUI;
using Xunit;

namespace Tests
{
    public class CountingAssemblyManager : AssemblyManager
    {
        public static int Before, After;

        public override void BeforeAssemblyLoaded() { Before++; }

        public override void AfterAssemblyLoaded() { After++; }
    }

    public class WlduiTests
    {
        // No built assembly has an AssemblyManager yet (the format assemblies are not in the build),
        // so the list names this test assembly, whose CountingAssemblyManager counts the calls,
        // and the WPF-free Xceed stand-in, after a path that does not load and is only logged.
        [Fact]
        public void LoadPluginsLoadsEachListedAssemblyAndRunsItsManager()
        {
            string dir = Path.GetDirectoryName(typeof(WlduiTests).Assembly.Location);
            string list = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllLines(list, new[] { Path.Combine(dir, "missing.dll"), typeof(WlduiTests).Assembly.Location, Path.Combine(dir, "Xceed.Wpf.Toolkit.dll") });
            int before = CountingAssemblyManager.Before, after = CountingAssemblyManager.After;
            ApplicationManager.LoadPlugins(new[] { list });
            File.Delete(list);
            Assert.Equal(before + 1, CountingAssemblyManager.Before);
            Assert.Equal(after + 1, CountingAssemblyManager.After);
            Assert.Contains(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == "Xceed.Wpf.Toolkit");
        }

        // The 3-D channel models and ModelFactory hold WPF types (colours, brushes, Media3D
        // collections), so their meshes cannot be built here; these are the values of a 3x4
        // channel they are built from, and the component labels of the result models.
        [Fact]
        public void ChannelModelInputsAndResultLabels()
        {
            Channel2D wave = (Channel2D)TalberoDataTests.BuildLog("LOG").CanalSet[2];
            Assert.Equal(3, wave.ValueSet.SampleCount);
            Assert.Equal(-3, wave.ValueSet.ComputeMinimum());
            Assert.Equal(3.5, wave.ValueSet.ComputeMaximum());
            Assert.Equal(new[] { 1, 1.5, -1 }, wave.GetNearestValuesAtDepth(new Depth(100.6)));
            Assert.All(wave.GetNearestValuesAtDepth(new Depth(102)), v => Assert.True(double.IsNaN(v)));
            int row = 0, column = 0;
            VisualModel<ElementResult>.ParseTensorLabel("y:z", ref row, ref column);
            Assert.Equal(new[] { 2, 3 }, new[] { row, column });
            Assert.Throws<ArgumentException>(() => VisualModel<ElementResult>.ParseTensorLabel("xz", ref row, ref column));
            Assert.Equal("Blue - White - Red", ResourceEnumConverter.ConvertToString(PalettBrush.BlueWhiteRed));
        }
    }
}
