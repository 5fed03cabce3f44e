using System;
using System.Linq;
using System.IO;
using FEM.Core;
using TALBERO.Base;
using TALBERO.Data;
using TALBERO.Files.LIS.Import;
using TALBERO.Tmpl.Templates;
using TALBERO.Tmpl.Templates.Parameters;
using WLDUI;
using Xunit;

namespace Tests
{
    [Collection("GlobalData")]
    public class WlduiTests
    {
        // A plug-in list names a path that does not load (it is logged and skipped) and the LIS
        // format assembly, whose AssemblyManager loads the saved templates.
        [Fact]
        public void LoadPluginsLoadsEachListedAssemblyAndRunsItsManager()
        {
            // ApplicationManager's static constructor points the settings at the program's folder.
            string settings = ApplicationManager.StartupPath();
            ApplicationExt.SettingsDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(ApplicationExt.SettingsDirectory);
            try
            {
                string file = Path.Combine(ApplicationExt.SettingsDirectory, TemplateResource.TemplatesXmlFileName);
                Assert.True(FormatTemplates.Save(file, new[] { new ParametersTemplate("LIS plug-in") { FileFormat = "LIS" } }));
                FormatTemplates.Templates.Clear();
                string list = Path.Combine(ApplicationExt.SettingsDirectory, "plugins.txt");
                File.WriteAllLines(list, new[] { Path.Combine(ApplicationExt.SettingsDirectory, "missing.dll"), typeof(LisFileLoader).Assembly.Location });
                ApplicationManager.LoadPlugins(new[] { list });
                Assert.Equal("LIS plug-in", FormatTemplates.Templates.Single().Name);
            }
            finally
            {
                FormatTemplates.Templates.Clear();
                Directory.Delete(ApplicationExt.SettingsDirectory, true);
                ApplicationExt.SettingsDirectory = settings;
            }
        }

        // The 3-D channel models and ModelFactory hold WPF types (colours, brushes, Media3D
        // collections), so their meshes cannot be built here; the result models' component labels
        // and the palette's names can.
        [Fact]
        public void ResultLabelsAndPaletteNames()
        {
            int row = 0, column = 0;
            VisualModel<ElementResult>.ParseTensorLabel("y:z", ref row, ref column);
            Assert.Equal(new[] { 2, 3 }, new[] { row, column });
            Assert.Throws<ArgumentException>(() => VisualModel<ElementResult>.ParseTensorLabel("xz", ref row, ref column));
            Assert.Equal("Blue - White - Red", ResourceEnumConverter.ConvertToString(PalettBrush.BlueWhiteRed));
        }
    }
}
