/*
 * Checks that the embedded string resources of the TALBERO assemblies, MATPAD, WLDUI and Physics
 * are found under the manifest names the code expects. The theory opens each .resources stream by
 * name with a ResourceReader and asks for one known key, which must be stored as a string. The two
 * facts use ResourceManager instead and only require a resource set for the invariant culture.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xunit;

namespace Tests
{
    public class ResourcesTests
    {
        [Theory]
        [InlineData("TALBERO.Base", "TALBERO.Base.Resources", "EmptyName")]
        [InlineData("TALBERO.Base", "TALBERO.Base.Properties.Resources", "Yes")]
        [InlineData("TALBERO.Base", "TALBERO.Base.Units.UnitsResources", "CentimeterSymbol")]
        [InlineData("TALBERO.Threading", "TALBERO.Threading.ThreadingResources", "AbnormalTermination")]
        [InlineData("TALBERO.WPF", "TALBERO.WPF.UIResource", "IncorrectValue")]
        [InlineData("TALBERO.WPF", "TALBERO.WPF.PropertyGrid.PropertyGridResource", "IncorrectValue")]
        [InlineData("TALBERO.WPF", "TALBERO.WPF.Messages.MessagesResources", "Cancel")]
        [InlineData("TALBERO.WPF", "TALBERO.WPF.Controls.FoldersView.FolderViewResource", "Desktop")]
        [InlineData("TALBERO.Utilities", "TALBERO.Utilities.Resources", "Continue")]
        [InlineData("TALBERO.Data", "TALBERO.Data.Resources", "MeterUnit")]
        [InlineData("TALBERO.Data", "TALBERO.Data.DataResources", "No")]
        [InlineData("TALBERO.Reading", "TALBERO.Reading.DataLoadResources", "DataFileNotLoadedReason_Canceled")]
        [InlineData("TALBERO.Reading", "TALBERO.Reading.ParametersLoad.ParametersLoadResource", "Value")]
        [InlineData("TALBERO.Tmpl", "TALBERO.Tmpl.Templates.TemplateResource", "TemplatesXmlFileName")]
        [InlineData("TALBERO.Writing", "TALBERO.Writing.ExportDataResource", "CanalsNotSelected")]
        [InlineData("TALBERO.Files.DLIS", "TALBERO.Files.DLIS.DLISResources", "FormatDescription")]
        [InlineData("TALBERO.Files.DLIS", "TALBERO.Files.DLIS.IdentifierResource", "Extensions")]
        [InlineData("TALBERO.Files.DLIS", "TALBERO.Files.DLIS.Core.DlisIdentifierResource", "FILEHEADER")]
        [InlineData("TALBERO.Files.DLIS", "TALBERO.Files.DLIS.Core.DlisCoreResource", "Error1")]
        [InlineData("TALBERO.Files.DLIS", "TALBERO.Files.DLIS.Core.Output.Resources", "SulVersion")]
        [InlineData("TALBERO.Files.LAS", "TALBERO.Files.LAS.LasResource", "DataCountNotEqualCurveCount")]
        [InlineData("TALBERO.Files.LAS", "TALBERO.Files.LAS.LasIdentifierResource", "WellParameters")]
        [InlineData("TALBERO.Files.LIS", "TALBERO.Files.LIS.LISResources", "FormatDescription")]
        [InlineData("TALBERO.Files.LIS", "TALBERO.Files.LIS.LisIdentifierResource", "HeaderFileName")]
        [InlineData("MATPAD", "MATPAD.MATPADResources", "Density")]
        [InlineData("WLDUI", "WLDUI.WLDUIResource", "PalettBrush_Light")]
        public void EachResxHasItsBaseName(string assembly, string baseName, string key)
        {
            // Assembly.Load takes the simple assembly name, and the stream name is the base name
            // plus .resources. An unknown name gives a null stream, which the ResourceReader
            // constructor refuses by throwing.
            using (ResourceReader reader = new ResourceReader(Assembly.Load(assembly).GetManifestResourceStream(baseName + ".resources")))
            {
                string type;
                byte[] data;
                // GetResourceData throws for a missing key; otherwise it returns the stored type
                // name and raw bytes, and only the type name is checked.
                reader.GetResourceData(key, out type, out data);
                // ResourceReader reports string entries by this type code name rather than a CLR
                // type name.
                Assert.Equal("ResourceTypeCode.String", type);
            }
        }

        [Fact]
        public void PhysicsResourceLoads()
        {
            ResourceManager manager = new ResourceManager("Physics.PhysicsResource", typeof(Physics.Units.Unit).Assembly);
            // tryParents is false, so the set must be found under this exact base name without any
            // fallback.
            Assert.NotNull(manager.GetResourceSet(CultureInfo.InvariantCulture, true, false));
        }

        [Fact]
        public void MatpadPropertiesResourcesLoads()
        {
            // These are the MATPAD project resources under Properties, checked apart from
            // MATPADResources in the theory above.
            ResourceManager manager = new ResourceManager("MATPAD.Properties.Resources", Assembly.Load("MATPAD"));
            Assert.NotNull(manager.GetResourceSet(CultureInfo.InvariantCulture, true, false));
        }
    }
}
