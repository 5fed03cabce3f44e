/*
 * Round-trip tests for the DLIS format. A small well log is built in memory, exported by driving
 * the export wizard's pages as a user would, and then read back, either through the loader and its
 * import pages or through the lower-level DlisReader. The read-back values are checked against
 * those BuildLog put in. Other tests hand-build record bytes to check sub-channel splitting and
 * axis units, check that format detection rejects damaged files, and check float decoding and unit
 * mapping. GlobalData.Instance is shared, so each test that uses it clears it before and after.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TALBERO.Base;
using TALBERO.Base.Units;
using TALBERO.Data;
using TALBERO.Files.DLIS;
using TALBERO.Files.DLIS.Core;
using TALBERO.Files.DLIS.Core.Input;
using TALBERO.Files.DLIS.Export;
using TALBERO.Files.DLIS.Import;
using TALBERO.Reading;
using TALBERO.Tmpl.Templates;
using TALBERO.Writing;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit never runs tests of one collection in parallel, and LasTests joins the same
    /// collection, so the two classes never touch the shared GlobalData.Instance at once.
    /// </summary>
    [Collection("GlobalData")]
    public class DlisTests
    {
        /// <summary>
        /// Curves C0 to C(curveCount-1) come first and one WAVE channel comes last, all over the
        /// same four depths.
        /// </summary>
        static WellLog BuildLog(int curveCount)
        {
            // Four depths in steps of 0.5; the read-back test expects them again in metres.
            DepthCollection depths = new DepthCollection(new double[] { 100, 100.5, 101, 101.5 });
            WellLog log = new WellLog("LOG");
            for (int c = 0; c < curveCount; c++)
            {
                CurveValues values = new CurveValues();
                // Sample i of curve c is c*10 + i + 0.5, so C1 holds 10.5, 11.5, 12.5, 13.5, which
                // the read-back test checks.
                for (int i = 0; i < 4; i++)
                    values.Add(c * 10 + i + 0.5);
                log.AddCanal(new Curve("C" + c, depths, values) { Units = "API" });
            }
            // Each depth gets a row of four samples {i, i+0.25, -i, 8}, so row 2 is {2, 2.25, -2,
            // 8}.
            Channel2DValues wave = new Channel2DValues(4);
            for (int i = 0; i < 4; i++)
                wave.Add(new double[] { i, i + 0.25, -i, 8 });
            log.AddCanal(new Channel2D("WAVE", depths, wave, new WaveSignal()));
            // WELL carries only a value, while BS also has units and a description, so the two
            // read back as differently shaped text.
            log.Parameters.Add(new Parameter<object>("WELL", "W-1"));
            log.Parameters.Add(new Parameter<object>("BS", "0.2") { Units = "m", Description = "Bit size" });
            return log;
        }

        /// <summary>Exports the log through the wizard's pages (all data, every parameter ticked).</summary>
        static string Export(WellLog log)
        {
            // The store is cleared first, so that select-all on the first wizard page picks up
            // only this log.
            GlobalData.Instance.Clear();
            GlobalData.Instance.AddObservation(log);
            ExportDlis process = new ExportDlis();
            ExportDlisWizardModel wizard = new ExportDlisWizardModel(process);
            ((SelectExportDataPageViewModel)wizard.CurrentPage).ObservationCollectionViewModel.SelectAllCommand.Execute();
            // The first Next leaves the data selection for the template page, whose parameter rows
            // are then all ticked.
            wizard.NextCommand.Execute();
            foreach (var parameter in ((DlisTemplatePageViewModel)wizard.CurrentPage).Parameters)
                parameter.IsChecked = true;
            wizard.NextCommand.Execute();
            // A random temporary name; the caller deletes the file once it has read it.
            process.FileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dlis");
            Assert.True(process.Run());
            // Cleared again, so the import that follows and the other tests start from an empty
            // store.
            GlobalData.Instance.Clear();
            return process.FileName;
        }

        [Fact]
        public void ExportedLogReadsBack()
        {
            string path = Export(BuildLog(2));
            DLISFileLoader loader = new DLISFileLoader();
            // A freshly exported file must be recognised as the recommended format, not just an
            // accepted one.
            Assert.Equal(DataFormatDetection.RecommendedFormat, loader.DetectFormat(path));
            DLISFile file = (DLISFile)loader.AddDataFile(path);
            Assert.True(file.Init());
            // Init must have parsed the whole file without logging a single reader error.
            Assert.Equal(0, file.DlisReader.ErrorCount);

            // The import pages: channels (all ticked); static data, whose parameter table loads WPF
            // images, so what ticking its rows does (each row's ID, value, units, LONG-NAME into the
            // file's parameters); the 2-D channel's kind.
            new DlisSelectCanalViewModel(file);
            // The export writes exactly one logical file; Single throws otherwise.
            LogicalFile logicalFile = file.DlisReader.LogicalFiles.Single();
            foreach (StaticParameter p in logicalFile.PARAMETER)
                logicalFile.Parameters.Parameters.Add(new DataFileParametersItem(p.Name, p.Value, p.Units, p.LONGNAME));
            DlisLoadableCanal2DViewModel wave = new DlisCanal2DParametersViewModel(file, 0, 0).Canals.Single();
            // Choosing the WaveSignal kind here is what makes the read-back channel's Kind a
            // WaveSignal below.
            wave.CanalKind = wave.CanalKinds.First(kind => kind.CanalKind is WaveSignal);

            Assert.True(loader.LoadData(file, new TALBERO.Threading.ProcessStatus()));
            // The file is deleted only after LoadData has run on it.
            File.Delete(path);
            WellLog log = loader.Observations.Single();
            // The channel order of the export survives the round trip, with the 2-D channel last.
            Assert.Equal(new[] { "C0", "C1", "WAVE" }, log.CanalSet.Select(c => c.Name).ToArray());
            Assert.Equal(new[] { 100, 100.5, 101, 101.5 }, log.DepthCanal.Select(d => d.Meter).ToArray());
            Curve c1 = (Curve)log.CanalSet[1];
            Assert.Equal("API", c1.Units);
            Assert.Equal(new[] { 10.5, 11.5, 12.5, 13.5 }, Enumerable.Range(0, 4).Select(i => c1.GetValue(i)).ToArray());
            Channel2D read = (Channel2D)log.CanalSet[2];
            Assert.IsType<WaveSignal>(read.Kind);
            Assert.Equal(new double[] { 2, 2.25, -2, 8 }, read.GetSamples(2));
            // Null units and description concatenate as empty text, so WELL gives "WELL=W-1  ",
            // which Trim reduces to "WELL=W-1"; BS keeps its units and description.
            Assert.Equal(new[] { "WELL=W-1", "BS=0.2 m Bit size" },
                log.Parameters.Select(p => (p.Name + "=" + p.Value + " " + p.Units + " " + p.Description).Trim()).ToArray());
        }

        [Fact]
        public void SavedTemplateNamesTheTableApplyReads()
        {
            // One log with a single curve, so the template page lists only the two parameters
            // BuildLog adds.
            GlobalData.Instance.Clear();
            GlobalData.Instance.AddObservation(BuildLog(1));
            ExportDlisWizardModel wizard = new ExportDlisWizardModel(new ExportDlis());
            ((SelectExportDataPageViewModel)wizard.CurrentPage).ObservationCollectionViewModel.SelectAllCommand.Execute();
            wizard.NextCommand.Execute();
            DlisTemplatePageViewModel page = (DlisTemplatePageViewModel)wizard.CurrentPage;
            // Only row 1 is ticked, which the assertion below expects to be BS.
            page.Parameters[1].IsChecked = true;
            // The real settings directory is kept and swapped for a fresh temporary one, so saving
            // the template writes there; the finally block restores it.
            string settings = ApplicationExt.SettingsDirectory;
            ApplicationExt.SettingsDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            try
            {
                page.TemplateSelection.TemplateName = "DLIS BS";
                page.TemplateSelection.SaveToTemplateCommand.Execute();
                // Applying builds a WPF dialog in its base method: the saved table is read as it reads it.
                TALBERO.Tmpl.Templates.Parameters.ParametersTable table = FormatTemplates.Templates.FindByName("DLIS BS").ParametersTables.Single();
                // The saved table must carry the name held by the PARAMETER resource string, with
                // the single ticked row under mnemonic BS.
                Assert.Equal(DlisIdentifierResource.PARAMETER, table.Name);
                Assert.Equal("BS", table.Rows.Single().Mnemonic);
            }
            finally
            {
                // The saved template is removed from the shared template list so that it does not
                // leak into other tests.
                FormatTemplates.Templates.Clear();
                Directory.Delete(ApplicationExt.SettingsDirectory, true);
                ApplicationExt.SettingsDirectory = settings;
                GlobalData.Instance.Clear();
            }
        }

        [Fact]
        public void DetectFormatRefusesOtherFiles()
        {
            string path = Export(BuildLog(1));
            byte[] bytes = File.ReadAllBytes(path);
            DLISFileLoader loader = new DLISFileLoader();

            // 200 bytes of 'x' have no DLIS label at all.
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes(new string('x', 200)));
            Assert.Equal(DataFormatDetection.FalseFormat, loader.DetectFormat(path));
            // Label and visible record header kept, the 124-byte FILE-HEADER left out: ORIGIN comes first.
            File.WriteAllBytes(path, bytes.Take(84).Concat(bytes.Skip(84 + 124)).ToArray());
            // 84 bytes are the 80-byte storage unit label plus the 4-byte visible record header;
            // cutting the next 124 bytes leaves the file well framed but out of order.
            Assert.Equal(DataFormatDetection.FalseFormat, loader.DetectFormat(path));
            File.Delete(path);
        }

        [Fact]
        public void SplitRecordReadsBack()
        {
            // 600 channels make a CHANNEL set longer than one segment, so it spans two visible records.
            string path = Export(BuildLog(600));
            using (DlisReader reader = new DlisReader(path))
            {
                Assert.Equal(0, reader.ErrorCount);
                LogicalFile file = reader.LogicalFiles.Single();
                // C599 sits at index 600, so one channel precedes the 600 curves; with WAVE at the
                // end that makes 602.
                Assert.Equal(602, file.CHANNL.Count);
                Assert.Equal("C599", file.CHANNL[600].Name);
                Assert.Equal(602, file.Frames.Single().Chanels.Count);
                // Four frame rows, one for each exported depth.
                Assert.Equal(4, file.Frames[0].Data.Count);
            }
            File.Delete(path);
        }

        [Fact]
        public void FloatCodesDecodeBigEndian()
        {
            // The expected values fix the byte order: the same two-byte pair differing only in its
            // first byte must give 153 and -153.
            Assert.Equal(153, new ReadFromBytes(new byte[] { 0x4C, 0x88 }).FSHORT_value());
            Assert.Equal(-153, new ReadFromBytes(new byte[] { 0xB3, 0x88 }).FSHORT_value());
            Assert.Equal(153f, new ReadFromBytes(new byte[] { 0x42, 0x99, 0, 0 }).ISINGL_value());
        }

        static byte[] Ident(string text)
        {
            // One length byte and then the ASCII text, so the text must stay under 256 characters.
            return new[] { (byte)text.Length }.Concat(Encoding.ASCII.GetBytes(text)).ToArray();
        }

        /// <summary>One explicitly formatted segment: length, attributes (EFLR, no padding), type, body.</summary>
        static byte[] Segment(byte type, params byte[][] body)
        {
            byte[] bytes = body.SelectMany(b => b).ToArray();
            // The length counts the 4 header bytes too, so a 10-byte body gives 14; only the low
            // byte is set, so the body must stay under 252 bytes.
            return new byte[] { 0, (byte)(bytes.Length + 4), 0x80, type }.Concat(bytes).ToArray();
        }

        [Fact]
        public void SubChannelsAndUnits()
        {
            // AXIS set (A1 in us, A2 in deg), a CHANNEL W of dimensions [4, 2] along A1, A2, and a
            // CHANNEL V that ends the set with no attributes, so it takes the defaults.
            byte[] axis = Segment(2, new byte[] { 0xF0 }, Ident("AXIS"),
                new byte[] { 0x34 }, Ident("COORDINATES"), new byte[] { 15 }, new byte[] { 0x34 }, Ident("SPACING"), new byte[] { 15 },
                new byte[] { 0x70, 0, 0 }, Ident("A1"), new byte[] { 0x23 }, Ident("us"), new byte[] { 5, 0x21, 10 },
                new byte[] { 0x70, 0, 0 }, Ident("A2"), new byte[] { 0x23 }, Ident("deg"), new byte[] { 0, 0x21, 90 });
            byte[] channel = Segment(3, new byte[] { 0xF0 }, Ident("CHANNEL"),
                new byte[] { 0x34 }, Ident("DIMENSION"), new byte[] { 18 }, new byte[] { 0x34 }, Ident("AXIS"), new byte[] { 23 },
                new byte[] { 0x34 }, Ident("ELEMENT-LIMIT"), new byte[] { 18 },
                new byte[] { 0x70, 0, 0 }, Ident("W"), new byte[] { 0x29, 2, 4, 2, 0x29, 2, 0, 0 }, Ident("A1"), new byte[] { 0, 0 }, Ident("A2"),
                new byte[] { 0x29, 2, 4, 2 }, new byte[] { 0x70, 0, 0 }, Ident("V"));
            // Both segments go into a single visible record.
            byte[] records = axis.Concat(channel).ToArray();
            // 20 characters plus 60 spaces make the 80-byte storage unit label that precedes the
            // first visible record.
            byte[] label = Encoding.ASCII.GetBytes("   1V1.00RECORD08192" + new string(' ', 60));
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The visible record length is the segments plus its own 4 header bytes, again written
            // in a single low byte.
            File.WriteAllBytes(path, label.Concat(new byte[] { 0, (byte)(records.Length + 4), 0xFF, 1 }).Concat(records).ToArray());
            using (DlisReader reader = new DlisReader(path))
            {
                Assert.Equal(0, reader.ErrorCount);
                IList<CHANNL> channels = reader.LogicalFiles.Single().CHANNL;
                Assert.Equal(new[] { "W", "V" }, channels.Select(c => c.Name).ToArray());
                // V closes the set with no attribute values of its own, so it takes the template's
                // defaults and reads as dimension [1].
                Assert.Equal(new[] { 1 }, channels[1].DIMENSION);
                CHANNL w = channels[0];
                Assert.Equal(new[] { 4, 2 }, w.DIMENSION);
                // A2, the axis whose unit is deg, is axis index 1.
                Assert.Equal(1, w.GetDegAxisIndex());
                IList<CHANNL> parts = w.SeparateSubChannels();
                // W is split along its 2-long dimension into W(1) and W(2), each keeping the
                // 4-long dimension.
                Assert.Equal(new[] { "W(1)", "W(2)" }, parts.Select(c => c.Name).ToArray());
                Assert.All(parts, c => Assert.Equal(new[] { 4 }, c.DIMENSION));
                // The second part's description ends with A2's coordinate for that part and its
                // unit.
                Assert.EndsWith("A2(90 deg)", parts[1].Description);
            }
            File.Delete(path);

            // Assert.Same checks that the shared unit instances are returned, not copies with
            // equal values.
            Assert.Same(LengthUnits.Meter, DlisUnits.ToUnitBase("m"));
            Assert.Same(LengthUnits.Centimeter, DlisUnits.ToUnitBase("cm"));
            Assert.Same(TimeUnits.Microsecond, DlisUnits.ToUnitBase("us"));
            Assert.Same(FrequencyUnits.Kiloherz, DlisUnits.ToUnitBase("kHz"));
            // A unit name the map does not know gives null rather than an exception.
            Assert.Null(DlisUnits.ToUnitBase("furlong"));
            Assert.Equal("m", DlisUnits.ToString(LengthUnits.Meter));
        }
    }
}
