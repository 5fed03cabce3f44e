/*
 * Tests for the LAS format. Files are imported as the program's load wizard drives an import: the
 * plug-in assembly is loaded, a DataLoadManager runs its states, and the user-data event plays
 * what a user does on the LAS pages. Files under Data are checked against the same expected log,
 * as are wrapped LAS and a file with a short data row. An export round trip uses the export
 * wizard's pages to move a log parameter into the well table before reading the file back. Each
 * test clears the shared GlobalData.Instance before and after use.
 */
using System;
using System.IO;
using System.Linq;
using System.Resources;
using TALBERO.Base;
using TALBERO.Data;
using TALBERO.Files.LAS;
using TALBERO.Files.LAS.Export;
using TALBERO.Files.LAS.Import;
using TALBERO.Reading;
using TALBERO.Writing;
using TALBERO.Writing.ParametersExport;
using Xunit;

namespace Tests
{
    [Collection("GlobalData")]
    public class LasTests
    {
        static string DataPath(string name)
        {
            // Test files are looked up in a Data folder beside the test binaries.
            return Path.Combine(AppContext.BaseDirectory, "Data", name);
        }

        /// <summary>
        /// The import as the wizard drives it: the manager's states, and on the LAS pages what the
        /// user does there (the depth curve unticked, every well parameter ticked).
        /// </summary>
        static FileLoader Import(string path)
        {
            // A program loads the format assemblies through the plug-in loader; the manager finds
            // its FileLoader among the loaded assemblies.
            AssemblyLoadManager.LoadAssemblyFromFile(Path.Combine(AppContext.BaseDirectory, "TALBERO.Files.LAS.dll"), false);
            using (DataLoadManager manager = new DataLoadManager())
            {
                // One file is given; the user-data event fires while RunSync runs the manager's
                // states.
                manager.FilePathSet = new[] { path };
                manager.SelectUserDataEvent += (s, e) =>
                {
                    LasSelectCanalViewModel canals = new LasSelectCanalViewModel(manager.CurrentDataFile);
                    Assert.True(canals.IsValid);
                    // The indexer gives no error text for Step, so the file's step is accepted.
                    Assert.Null(canals[nameof(canals.Step)]);
                    // The depth curve is left unselected as a channel; the expected channel lists
                    // hold GR and RHOB only.
                    canals.DepthCurve.Selected = false;
                    // The second page (LasSelectDataViewModel) builds its tables with WPF images;
                    // ticking a row there adds its parameter to the file, as done here.
                    LasFile file = (LasFile)manager.CurrentDataFile;
                    // Only rows of the Well section are added, which is why AssertPlainFile
                    // expects WELL and NULL but not BHT.
                    foreach (LasParameter p in file.GetParameters(LasSection.Well))
                        file.ParametersSection.Parameters.Add(new DataFileParametersItem(p.Mnemonics, p.Data, p.Units, p.Description));
                    // Next moves the manager past the user-data state; without it RunSync would
                    // not go on to load the data.
                    manager.Next();
                };
                manager.RunSync();
                // The loader is taken before the manager is disposed at the end of the using
                // block.
                return manager.CurrentLoader;
            }
        }

        static void AssertDepths(double[] expected, DepthCollection depths)
        {
            Assert.Equal(expected.Length, depths.Count);
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i], depths[i].Meter, 6);
        }

        static void AssertPlainFile(FileLoader loader)
        {
            Assert.IsType<LasDataLoad>(loader);
            Assert.Equal(0, loader.Logger.ErrorCount);
            WellLog log = loader.Observations.Single();
            Assert.Equal(new[] { "GR", "RHOB" }, log.CanalSet.Select(c => c.Name).ToArray());
            AssertDepths(new[] { 100.0, 100.1, 100.2, 100.3 }, log.DepthCanal);
            Curve gr = (Curve)log.CanalSet[0];
            Assert.Equal("GAPI", gr.Units);
            Assert.Equal(new[] { 45.1, 50.2, 55.3, 60.4 }, gr.GetValuesByDepth().ToArray());
            Curve rhob = (Curve)log.CanalSet[1];
            // RHOB's second sample must come through as NaN, while the NULL parameter keeps its
            // text -999.25.
            Assert.Equal(2.31, rhob.ValueSet[0]);
            Assert.True(double.IsNaN(rhob.ValueSet[1]));
            Assert.Equal(2.34, rhob.ValueSet[3]);
            Assert.Equal("TEST WELL 1", log.Parameters.Single(p => p.Name == "WELL").Value);
            Assert.Equal("-999.25", log.Parameters.Single(p => p.Name == "NULL").Value);
            Assert.DoesNotContain(log.Parameters, p => p.Name == "BHT");
        }

        [Fact]
        public void ReadsLas20File()
        {
            GlobalData.Instance.Clear();
            AssertPlainFile(Import(DataPath("plain.las")));
            // A successful import adds its log to the global store.
            Assert.Single(GlobalData.Instance.WellLogs);
            GlobalData.Instance.Clear();
        }

        [Fact]
        public void ReadsWrappedFileTheSame()
        {
            GlobalData.Instance.Clear();
            AssertPlainFile(Import(DataPath("wrapped.las")));
            GlobalData.Instance.Clear();
        }

        [Fact]
        public void ShortDataRowIsAnError()
        {
            GlobalData.Instance.Clear();
            FileLoader loader = Import(DataPath("short.las"));
            // The short row gives exactly one logged error and does not stop the import.
            Assert.Equal(1, loader.Logger.ErrorCount);
            string[] log = loader.Logger.Contents.Cast<string>().ToArray();
            // The log lists the message with its error number and a colon, and the next entry
            // quotes the short row.
            int error = Array.IndexOf(log, "(1)!!! " + LasResource.DataCountNotEqualCurveCount + ":");
            Assert.True(error >= 0);
            Assert.Equal("'100.1   50.20'", log[error + 1]);
            // The value missing from the short row is left as NaN in RHOB's second sample.
            Assert.True(double.IsNaN(((Curve)loader.Observations.Single().CanalSet[1]).ValueSet[1]));
            GlobalData.Instance.Clear();
        }

        [Fact]
        public void ExportedLogReadsBack()
        {
            GlobalData.Instance.Clear();
            DepthCollection depths = new DepthCollection(new double[] { 100, 100.5, 101, 101.5 });
            WellLog log = new WellLog("EXPORTED");
            // GR starts with NaN, so the export must write a missing value that reads back as NaN.
            log.AddCanal(new Curve("GR", depths, TalberoDataTests.Values(double.NaN, 20, 30, 40)) { Units = "GAPI" });
            log.AddCanal(new Curve("RHOB", depths, TalberoDataTests.Values(2.1, 2.2, 2.3, 2.4)) { Units = "G/C3" });
            log.Parameters.Add(new Parameter<object>("Well name", "W-7"));
            GlobalData.Instance.AddObservation(log);

            // The wizard's pages: every channel selected, then the well name moved into the well
            // table under the mnemonic WELL, as the template page's "<" button does.
            ExportLas process = new ExportLas();
            ExportLasWizardModel wizard = new ExportLasWizardModel(process);
            ((SelectExportDataPageViewModel)wizard.CurrentPage).ObservationCollectionViewModel.SelectAllCommand.Execute();
            wizard.NextCommand.Execute();
            ParameterViewModel well = ((LasTemplatePageViewModel)wizard.CurrentPage).UnselectedParameters.Single();
            // The well table's name is read from the LAS assembly's resources, so it matches the
            // name the template page itself uses.
            well.Table = new ResourceManager("TALBERO.Files.LAS.LasIdentifierResource", typeof(ExportLas).Assembly).GetString("WellParameters");
            well.Mnemonic = "WELL";
            well.IsChecked = true;
            wizard.NextCommand.Execute();
            // After the last page CurrentPage is null, which means the wizard has finished.
            Assert.Null(wizard.CurrentPage);

            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".las");
            process.FileName = path;
            Assert.True(process.Run());
            GlobalData.Instance.Clear();

            FileLoader loader = Import(path);
            File.Delete(path);
            WellLog read = loader.Observations.Single();
            Assert.Equal(new[] { "GR", "RHOB" }, read.CanalSet.Select(c => c.Name).ToArray());
            AssertDepths(new[] { 100, 100.5, 101, 101.5 }, read.DepthCanal);
            Curve gr = (Curve)read.CanalSet[0];
            Assert.Equal("GAPI", gr.Units);
            Assert.True(double.IsNaN(gr.ValueSet[0]));
            // The first GR sample is checked separately, since NaN never equals NaN.
            Assert.Equal(new double[] { 20, 30, 40 }, gr.GetValuesByDepth().Skip(1).ToArray());
            Assert.Equal(new[] { 2.1, 2.2, 2.3, 2.4 }, ((Curve)read.CanalSet[1]).GetValuesByDepth().ToArray());
            Assert.Equal("W-7", read.Parameters.Single(p => p.Name == "WELL").Value);
            GlobalData.Instance.Clear();
        }
    }
}
