/*
 * Covers the reading side: parameter templates saved and loaded by FormatTemplates, and automatic
 * correction of a depth list with a repeat and a gap. It also covers row reversal in a flat value
 * array, and DataLoadManager's event for a file that no format recognises. Templates name 2-D
 * channels with their kinds and hold tables that map file columns to parameters, and loading must
 * bring back both.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TALBERO.Base;
using TALBERO.Data;
using TALBERO.Reading;
using TALBERO.Tmpl.Templates;
using TALBERO.Tmpl.Templates.Parameters;
using Xunit;

namespace Tests
{
    // A template file that fails to load is logged to the shared settings folder.
    [Collection("GlobalData")]
    public class TalberoReadingTests
    {
        [Fact]
        public void TemplatesSaveAndLoadBack()
        {
            // The template carries a format and two 2-D channel names, each with a different kind.
            ParametersTemplate template = new ParametersTemplate("LIS waves") { FileFormat = "LIS" };
            template.Canal2DParameters.Add(new Canal2DParameter("WS1", new WaveSignal()));
            template.Canal2DParameters.Add(new Canal2DParameter("DG", new Defectogram()));
            ParametersTable table = new ParametersTable { Name = "CONS", IdColumn = "MNEM", ValueColumn = "VALU" };
            table.Rows.Add(new ParametersTableRow { ParameterName = "Well", Mnemonic = "WN", Units = "", Description = "Well name" });
            template.ParametersTables.Add(table);

            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // Save takes a sequence of templates, and Load returns them, here exactly one.
            Assert.True(FormatTemplates.Save(path, new[] { template }));
            ParametersTemplate read = FormatTemplates.Load(path).Single();
            Assert.Equal("LIS waves", read.Name);
            Assert.Equal("LIS", read.FileFormat);
            // GetCanalKind looks up a kind by channel name; its concrete type must survive the
            // file.
            Assert.IsType<WaveSignal>(read.GetCanalKind("WS1"));
            Assert.IsType<Defectogram>(read.GetCanalKind("DG"));
            ParametersTable readTable = read.ParametersTables.Single();
            Assert.Equal("MNEM", readTable.IdColumn);
            Assert.Equal("WN", readTable.Rows.Single().Mnemonic);
            Assert.Equal("Well name", readTable.Rows.Single().Description);

            File.WriteAllText(path, "not templates");
            // A file that is not template text makes Load return null.
            Assert.Null(FormatTemplates.Load(path));
            File.Delete(path);
        }

        [Fact]
        public void AutoCorrectionMendsRepeatAndGap()
        {
            // Nine depths, with 101 repeated and a 1.0 jump from 102 to 103 where every other step
            // is 0.5.
            DepthsCorrection correction = new DepthsCorrection(new DepthCollection(new double[] { 100, 100.5, 101, 101, 101.5, 102, 103, 103.5, 104 }));
            // Correction means the depths were changed. Nine points from 100 to 104 at a 0.5 step
            // fit exactly, which is why the count below stays nine.
            Assert.Equal(DepthsCorrectionResult.Correction, correction.AutoCorrection());
            DepthCollection result = correction.ResultDepths;
            Assert.True(result.CheckMonotone());
            Assert.Equal(9, result.Count);
            Assert.Equal(new Depth(100), result[0]);
            Assert.Equal(new Depth(104), result[8]);
            // Every depth must be strictly above the one before it.
            for (int i = 1; i < result.Count; i++)
                Assert.True(result[i] > result[i - 1]);
        }

        [Fact]
        public void ReverserTurnsRowsAround()
        {
            DoubleArray data = new DoubleArray();
            data.Add(new double[] { 1, 2, 3, 4, 5, 6 });
            // With a row length of 3, the order of the rows is reversed but each row keeps its own
            // order: 1 2 3 | 4 5 6 becomes 4 5 6 | 1 2 3.
            ValuesReverser.Reverse(3, data);
            Assert.Equal(new double[] { 4, 5, 6, 1, 2, 3 }, data.GetValues(0, 6));
            // Without a row length, the whole array is reversed: 4 5 6 1 2 3 becomes 3 2 1 6 5 4.
            ValuesReverser.Reverse(data);
            Assert.Equal(new double[] { 3, 2, 1, 6, 5, 4 }, data.GetValues(0, 6));
        }

        [Fact]
        public void UnknownFileRaisesFormatNotDefined()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(path, "nothing any format knows\n");
            List<string> undefined = new List<string>();
            using (DataLoadManager manager = new DataLoadManager())
            {
                manager.FilePathSet = new[] { path };
                // Attached before RunSync, so the event is heard when the file is tried.
                manager.FormatNotDefinedErrorEvent += (s, e) => undefined.Add(e.FileName);
                manager.RunSync();
            }
            File.Delete(path);
            // Exactly one notice, naming the one file given.
            Assert.Equal(new[] { path }, undefined);
        }
    }
}
