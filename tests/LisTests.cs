/*
 * Round-trips well logs through the LIS export wizard and the import pipeline, driving their view
 * models in code the way the UI would. BuildLog makes a small log of two curves and one wave
 * channel. Export and Import both clear the shared GlobalData singleton before use, and Import
 * leaves its result there for the caller. ShowPages walks the import pages through their private
 * Next method. A hand-built TIF-framed file checks that a file with no file header still loads.
 * Format detection, an 8000-sample wave under a time limit, and the template page's table names
 * are tested too.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using TALBERO.Base;
using TALBERO.Data;
using TALBERO.Data.View;
using TALBERO.Files.LIS.Export;
using TALBERO.Files.LIS.Import;
using TALBERO.Reading;
using TALBERO.Tmpl.Templates;
using TALBERO.Tmpl.Templates.Parameters;
using TALBERO.Writing;
using TALBERO.Writing.ParametersExport;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every test here clears and fills the shared GlobalData.Instance, so the class sits in the
    /// xUnit "GlobalData" collection; tests in one collection do not run in parallel with each
    /// other.
    /// </summary>
    [Collection("GlobalData")]
    public class LisTests
    {
        /// <summary>
        /// Next is non-public, so it is reached by reflection; ShowPages invokes it to get the
        /// following page, and a null result ends the walk.
        /// </summary>
        static readonly MethodInfo NextPage = typeof(SelectUserDataViewModel).GetMethod("Next", BindingFlags.Instance | BindingFlags.NonPublic);

        static string TempPath(string extension)
        {
            // Builds a random file name in the temp folder and keeps the given extension, because
            // DetectFormat answers differently for ".lis" and ".dat" files with the same content.
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
        }

        static WellLog BuildLog(int waveSamples)
        {
            // Four depths 0.5 apart, shared by all three channels so that they come back on the
            // same depth scale.
            DepthCollection depths = new DepthCollection(new double[] { 100, 100.5, 101, 101.5 });
            Channel2DValues wave = new Channel2DValues(waveSamples);
            for (int i = 0; i < 4; i++)
                wave.Add(Enumerable.Range(0, waveSamples).Select(s => (double)(i * 10 + s % 7)).ToArray());
            WellLog log = new WellLog("LOG");
            // The NaN checks that a missing value is written and read back as NaN; the units are
            // checked after import.
            log.AddCanal(new Curve("GR", depths, TalberoDataTests.Values(10, 20.5, double.NaN, 40)) { Units = "API" });
            log.AddCanal(new Curve("SP", depths, TalberoDataTests.Values(-1, -2.25, 3, 4)) { Units = "MV" });
            log.AddCanal(new Channel2D("WAVE", depths, wave, new WaveSignal()));
            return log;
        }

        /// <summary>
        /// As ExportWizardStarter: the wizard's pages in turn (all channels selected), then the process.
        /// </summary>
        static void Export(WellLog log, string path)
        {
            // Cleared first so that only this log is on offer to the wizard's select-all.
            GlobalData.Instance.Clear();
            GlobalData.Instance.AddObservation(log);
            ExportLis process = new ExportLis();
            Assert.True(process.CanRun());
            ExportLisWizardModel wizard = new ExportLisWizardModel(process);
            ((SelectExportDataPageViewModel)wizard.CurrentPage).ObservationCollectionViewModel.SelectAllCommand.Execute();
            // The wizard is stepped with NextCommand until it has no current page, so every page
            // has applied its choices to the process before the file name is set and Run writes
            // the file.
            while (wizard.CurrentPage != null)
                wizard.NextCommand.Execute();
            process.FileName = path;
            Assert.True(process.Run());
            // Cleared again so the next test starts from an empty project.
            GlobalData.Instance.Clear();
        }

        /// <summary>
        /// The import pipeline; the pages are shown by the given handler, then the manager goes on.
        /// </summary>
        static WellLog Import(string path, Action<DataFile> showPages)
        {
            GlobalData.Instance.Clear();
            using (DataLoadManager manager = new DataLoadManager())
            {
                manager.FilePathSet = new[] { path };
                // The handler lets the caller build and walk the pages for the current data file,
                // then calls manager.Next() itself so loading goes on, as a user pressing on
                // would.
                manager.SelectUserDataEvent += (s, e) => { showPages(manager.CurrentDataFile); manager.Next(); };
                // RunSync runs the whole load on this thread, so the handler has fired and the
                // file is loaded when it returns; the LoadedFiles check confirms that the one path
                // was taken.
                manager.RunSync();
                Assert.Equal(new[] { path }, manager.LoadedFiles);
            }
            // Left in the project: clearing it disposes the log's channels.
            return GlobalData.Instance.WellLogs.Single();
        }

        /// <summary>
        /// As DataLoadManagerViewModel: each page, then its Next(), until none is left; on the 2-D
        /// channel page the wave signal kind is picked for every channel, as its combo box does.
        /// </summary>
        static List<string> ShowPages(SelectUserDataViewModel page)
        {
            List<string> pages = new List<string>();
            // Each page's type name is recorded before its choices are made; the loop stops when
            // Next returns null.
            for (; page != null; page = (SelectUserDataViewModel)NextPage.Invoke(page, null))
            {
                pages.Add(page.GetType().Name);
                // Only pages that have a Canals property get their channel kinds set; looking the
                // property up by name keeps this helper usable for any page type.
                PropertyInfo canals = page.GetType().GetProperty("Canals");
                if (canals != null)
                    foreach (SelectCanalKindViewModel canal in ((IList)canals.GetValue(page)).Cast<SelectCanalKindViewModel>().ToList())
                        canal.CanalKind = canal.CanalKinds.First(kind => kind.CanalKind is WaveSignal);
            }
            return pages;
        }

        /// <summary>
        /// The first page is built; the information page (LisSelectDataViewModel) builds parameter
        /// tables whose column kinds carry WPF images, so what its Next() does is done instead: the
        /// 2-D channel page of the first specification.
        /// </summary>
        static void ShowPagesOfFileWithTables(DataFile file)
        {
            // The file header's fixed-width fields read back in place.
            DataTable header = ((TableElementViewModel)new LisSelectCanalViewModel(file).LogicalFiles[0]).DataTable;
            // Rows 1 and 2, column 1, must read back the fixed name and today's date as yy/MM/dd;
            // the date check can fail if the test runs across midnight.
            Assert.Equal("TALBER.001", header.Rows[1][1]);
            Assert.Equal(DateTime.Today.ToString("yy/MM/dd", CultureInfo.InvariantCulture), header.Rows[2][1]);
            // The page type is found in the loader's assembly by its full name and built by
            // Activator with the file and two zero arguments, then walked by ShowPages.
            ShowPages((SelectUserDataViewModel)Activator.CreateInstance(
                typeof(LisFileLoader).Assembly.GetType("TALBERO.Files.LIS.Import.LisCanal2DParametersViewModel"), file, 0, 0));
        }

        [Fact]
        public void ExportedLogReadsBack()
        {
            string path = TempPath(".lis");
            Export(BuildLog(3), path);
            // Exporter output under a ".lis" name must be detected as Sure.
            Assert.Equal(DataFormatDetection.Sure, new LisFileLoader().DetectFormat(path));

            WellLog log = Import(path, ShowPagesOfFileWithTables);
            File.Delete(path);
            Assert.Equal(new[] { "GR", "SP", "WAVE" }, log.CanalSet.Select(c => c.Name).ToArray());
            Curve gr = (Curve)log.CanalSet[0];
            Curve sp = (Curve)log.CanalSet[1];
            Channel2D wave = (Channel2D)log.CanalSet[2];
            Assert.Equal(new[] { "API", "MV" }, new[] { gr.Units, sp.Units });
            // Depths are rounded to 6 decimals, since the read-back values need not equal the
            // written ones bit for bit.
            Assert.Equal(new[] { 100, 100.5, 101, 101.5 }, gr.DepthSet.Select(d => Math.Round(d.Meter, 6)).ToArray());
            Assert.Equal(new[] { 100, 100.5, 101, 101.5 }, wave.DepthSet.Select(d => Math.Round(d.Meter, 6)).ToArray());
            // Assert.Equal on doubles treats NaN as equal to NaN, so the third value must come
            // back as NaN and not as a number.
            Assert.Equal(new[] { 10, 20.5, double.NaN, 40 }, Enumerable.Range(0, 4).Select(i => gr.ValueSet[i]).ToArray());
            Assert.Equal(new[] { -1, -2.25, 3, 4 }, Enumerable.Range(0, 4).Select(i => sp.ValueSet[i]).ToArray());
            Assert.IsType<WaveSignal>(wave.Kind);
            Assert.Equal(3, wave.SampleCount);
            // Row 2 of BuildLog(3) is 2*10 + 0, 1 and 2.
            Assert.Equal(new double[] { 20, 21, 22 }, wave.GetSamples(2));
        }

        /// <summary>
        /// The template page's table tabs: a table added after a deletion, then a rename to a
        /// name another table has.
        /// </summary>
        [Fact]
        public void UserTablesGetFreeNamesAndKeepTheirRows()
        {
            GlobalData.Instance.Clear();
            WellLog log = BuildLog(2);
            // The single parameter later shows up as page.Parameters.Single().
            log.Parameters.Add(new Parameter<object>("WELL", "W-1"));
            GlobalData.Instance.AddObservation(log);
            ExportLisWizardModel wizard = new ExportLisWizardModel(new ExportLis());
            ((SelectExportDataPageViewModel)wizard.CurrentPage).ObservationCollectionViewModel.SelectAllCommand.Execute();
            // The wizard is stepped only as far as the template page, so the export never runs and
            // no file is written.
            while (!(wizard.CurrentPage is LisTemplatePageViewModel))
                wizard.NextCommand.Execute();
            LisTemplatePageViewModel page = (LisTemplatePageViewModel)wizard.CurrentPage;
            // After these index moves and the deletion, the non-null table names must be three
            // distinct ones, so a table added after a deletion gets a name that no other table
            // holds.
            page.CurrentTableIndex = 1;
            page.CurrentTableIndex = 2;
            page.DelTable(page.Tables[1]);
            page.CurrentTableIndex = 0;
            page.CurrentTableIndex = 2;
            Assert.Equal(3, page.Tables.Select(t => t.TableName).Where(name => name != null).Distinct().Count());

            ParameterViewModel well = page.Parameters.Single();
            // The parameter is put in table 2 and checked, so it becomes a row of that table.
            well.Table = page.Tables[2].TableName;
            well.IsChecked = true;
            // Renaming table 2 to table 1's name must not move rows: the parameter stays in table
            // 2 and table 1 stays empty.
            page.Tables[2].TableName = page.Tables[1].TableName;
            Assert.Same(well, page.Tables[2].Rows.Single());
            Assert.Empty(page.Tables[1].Rows);
            GlobalData.Instance.Clear();
        }

        [Fact]
        public void DetectFormatRefusesOtherFiles()
        {
            LisFileLoader loader = new LisFileLoader();
            string text = TempPath(".lis");
            // Plain text that does not start like a LIS record must give Impossible.
            File.WriteAllText(text, "~VERSION INFORMATION\n VERS. 2.0 : not a LIS file\n");
            Assert.Equal(DataFormatDetection.Impossible, loader.DetectFormat(text));
            File.Delete(text);

            string other = TempPath(".dat");
            Export(BuildLog(2), other);
            // The same exporter output as in ExportedLogReadsBack, but under a ".dat" name, gives
            // only Possible, so the extension counts in the answer.
            Assert.Equal(DataFormatDetection.Possible, loader.DetectFormat(other));
            File.Delete(other);
        }

        [Fact]
        public async Task WaveOf8000SamplesExportsAndEnds()
        {
            string path = TempPath(".lis");
            // Export runs on a pool thread and races a 10-second delay, so a hanging export fails
            // the test instead of blocking the run.
            Task export = Task.Run(() => Export(BuildLog(8000), path));
            bool ended = await Task.WhenAny(export, Task.Delay(TimeSpan.FromSeconds(10))) == export;
            // If the export has not ended, the temp file is removed before the assertion fails;
            // the export task itself is left running.
            if (!ended)
                File.Delete(path);
            Assert.True(ended, "export did not end");
            // Awaiting the finished task rethrows any exception from Export.
            await export;
            Channel2D wave = (Channel2D)Import(path, ShowPagesOfFileWithTables).CanalSet[2];
            File.Delete(path);
            Assert.Equal(8000, wave.SampleCount);
            // Every row of 8000 samples is compared with what BuildLog wrote.
            for (int i = 0; i < 4; i++)
                Assert.Equal(Enumerable.Range(0, 8000).Select(s => (double)(i * 10 + s % 7)).ToArray(), wave.GetSamples(i));
        }

        [Fact]
        public void ExportTakesOnlyCurvesAndChannels2D()
        {
            GlobalData.Instance.Clear();
            WellLog log = new WellLog("LOG");
            // A plain Channel is neither a Curve nor a Channel2D.
            log.AddCanal(new Channel());
            GlobalData.Instance.AddObservation(log);
            // With only that channel in the project, CanRun must be false.
            Assert.False(new ExportLis().CanRun());
            // The save dialog's filter string is checked verbatim.
            Assert.Equal("LIS (*.LIS, *.LIF)|*.LIS;*.LIF|Все файлы|*.*", new ExportLis().Filter);
            GlobalData.Instance.Clear();
        }

        /// <summary>
        /// A file from another writer: TIF-framed, with no file header record (128); the written
        /// specification and data records only.
        /// </summary>
        [Fact]
        public void FileWithoutFileHeaderLoads()
        {
            string written = TempPath(".lis");
            Export(BuildLog(2), written);
            byte[] bytes = File.ReadAllBytes(written);
            File.Delete(written);

            string path = TempPath(".lis");
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                uint previous = 0;
                for (int at = 0, length; at < bytes.Length; at += length)
                {
                    // Each exporter record starts with a 2-byte big-endian length, so bytes 0x01
                    // 0x2C give 300, and the loop jumps by that length; records whose byte 4 is
                    // neither 64 nor 0, the file header among them, are left out.
                    length = (bytes[at] << 8) | bytes[at + 1];
                    // Physical records are not continued here; byte 4 is the logical record type.
                    if (bytes[at + 4] != 64 && bytes[at + 4] != 0)
                        continue;
                    // Each kept record is framed by three 32-bit words: 0, the offset of the
                    // previous frame, and the offset of the next one. The next offset is this
                    // frame's start plus the 12-byte header plus the record length, so a 300-byte
                    // record at offset 0 points to 312.
                    uint here = (uint)writer.BaseStream.Position;
                    writer.Write(0u);
                    writer.Write(previous);
                    writer.Write(here + 12 + (uint)length);
                    writer.Write(bytes, at, length);
                    // Remembered so that the next frame's back pointer names this one.
                    previous = here;
                }
                // The end block points right after itself.
                writer.Write(1u);
                // The end frame's first word is 1, and it also links back to the last record
                // frame.
                writer.Write(previous);
                // Its next offset is the position just after this word, which is the file length.
                writer.Write((uint)writer.BaseStream.Position + 4);
            }
            Assert.Equal(DataFormatDetection.Sure, new LisFileLoader().DetectFormat(path));

            List<string> pages = null;
            // Here the walk starts from the first import page, so the list of page names checks
            // the full page order for this file.
            WellLog log = Import(path, file => pages = ShowPages(new LisSelectCanalViewModel(file)));
            File.Delete(path);
            Assert.Equal(new[] { "LisSelectCanalViewModel", "LisSelectDataViewModel", "LisCanal2DParametersViewModel" }, pages);
            Assert.Equal(new[] { "GR", "SP", "WAVE" }, log.CanalSet.Select(c => c.Name).ToArray());
            // Row 1 of BuildLog(2) is 10 + 0 and 10 + 1.
            Assert.Equal(new double[] { 10, 11 }, ((Channel2D)log.CanalSet[2]).GetSamples(1));
        }
    }
}
