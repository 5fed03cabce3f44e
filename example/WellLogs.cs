using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TALBERO.Base;
using TALBERO.Data;
using TALBERO.Files.DLIS;
using TALBERO.Files.DLIS.Core;
using TALBERO.Files.LAS;
using TALBERO.Files.LAS.Import;
using TALBERO.Reading;
using TALBERO.Writing;

namespace Example
{
    /// <summary>
    /// The host program's part in the well-log jobs: it loads the format plug-ins, drives the
    /// import as the import wizard does, prints the project, exports, saves and loads it.
    /// </summary>
    public static class WellLogs
    {
        private static readonly string[] formats = { "TALBERO.Files.LAS.dll", "TALBERO.Files.LIS.dll", "TALBERO.Files.DLIS.dll" };

        public static int Run(string[] args)
        {
            string export = null, save = null, load = null;
            List<string> files = new List<string>();
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--export" && i + 1 < args.Length) export = args[++i];
                else if (args[i] == "--save" && i + 1 < args.Length) save = args[++i];
                else if (args[i] == "--load" && i + 1 < args.Length) load = args[++i];
                else files.Add(args[i]);
            }
            // A host keeps its settings, templates and logs beside itself.
            ApplicationExt.SettingsDirectory = AppContext.BaseDirectory;
            foreach (string format in formats)
                AssemblyLoadManager.LoadAssemblyFromFile(Path.Combine(AppContext.BaseDirectory, format), false);

            int result = 0;
            string message;
            if (load != null && !GlobalData.ReadData(load, out message))
            {
                Console.Error.WriteLine(load + ": " + (message.Length > 0 ? message : "not a project that can be read"));
                return 1;
            }
            if (files.Count > 0 && !Import(files))
                result = 1;
            foreach (WellLog log in GlobalData.Instance.WellLogs)
                Print(log);
            if (export != null && GlobalData.Instance.LogCount > 0 && !Export(GlobalData.Instance.WellLogs[0], export))
                result = 1;
            if (save != null && !GlobalData.SaveData(save, out message))
            {
                Console.Error.WriteLine(save + ": " + message);
                result = 1;
            }
            return result;
        }

        /// <summary>
        /// Imports the files as DataLoadManagerViewModel drives the manager: the format's first page
        /// (every channel chosen, the default encoding), then on; a file that is not loaded is
        /// reported with the reason the pipeline gives.
        /// </summary>
        private static bool Import(IEnumerable<string> files)
        {
            List<string> failed = new List<string>();
            using (DataLoadManager manager = new DataLoadManager())
            {
                manager.FilePathSet = files;
                manager.FormatNotDefinedErrorEvent += (s, e) => Report(failed, e.FileName, DataFileNotLoadedReason.FormatNotDefined);
                manager.CreateDataErrorEvent += (s, e) => Report(failed, e.FileName, DataFileNotLoadedReason.CreateDataFileError);
                manager.InitDataFileErrorEvent += (s, e) => Report(failed, manager.CurrentDataFile.Name, DataFileNotLoadedReason.InitError);
                manager.LoadDataErrorEvent += (s, e) => Report(failed, manager.CurrentDataFile.Name, DataFileNotLoadedReason.LoadError);
                manager.SelectUserDataEvent += (s, e) =>
                {
                    Type first = DataLoadManagerViewModel.GetFirstSelectUserDataStep(
                        ClassManager.GetAssemblySubclasses(manager.CurrentDataFile.GetType().Assembly, typeof(SelectUserDataViewModel)));
                    object page = first != null ? first.CreateInstance(manager.CurrentDataFile) : null;
                    ChooseParameters(manager.CurrentDataFile, page);
                    manager.Next();
                };
                manager.RunSync();
            }
            return failed.Count == 0;
        }

        /// <summary>
        /// The parameter pages build their tables with WPF images, so what ticking every row there
        /// does is done here: each parameter of the file goes into its parameter list. LAS's depth
        /// curve is the depth, not a channel, as its channel page shows it.
        /// </summary>
        private static void ChooseParameters(DataFile file, object page)
        {
            LasSelectCanalViewModel lasPage = page as LasSelectCanalViewModel;
            if (lasPage != null && lasPage.DepthCurve != null)
                lasPage.DepthCurve.Selected = false;
            LasFile las = file as LasFile;
            if (las != null)
                foreach (LasSection section in new[] { LasSection.Well, LasSection.Parameter })
                    foreach (LasParameter p in las.GetParameters(section))
                        las.ParametersSection.Parameters.Add(new DataFileParametersItem(p.Mnemonics, p.Data, p.Units, p.Description));
            DLISFile dlis = file as DLISFile;
            if (dlis != null)
                foreach (LogicalFile logicalFile in dlis.DlisReader.LogicalFiles)
                    foreach (StaticParameter p in logicalFile.PARAMETER)
                        logicalFile.Parameters.Parameters.Add(new DataFileParametersItem(p.Name, p.Value, p.Units, p.LONGNAME));
        }

        private static void Report(List<string> failed, string file, DataFileNotLoadedReason reason)
        {
            failed.Add(file);
            Console.Error.WriteLine(file + ": " + ResourceEnumConverter.ConvertToString(reason));
        }

        private static void Print(WellLog log)
        {
            DepthCollection depths = log.DepthCanal;
            Console.WriteLine("{0}: {1} .. {2} m, {3} depths", log.Name, depths.First().Meter, depths.Last().Meter, depths.Count);
            foreach (Channel channel in log.CanalSet)
            {
                Curve curve = channel as Curve;
                Channel2D channel2D = channel as Channel2D;
                long count = curve != null ? curve.ValueSet.Count : channel2D != null ? channel2D.ValueSet.Count : 0;
                string first = curve != null ? string.Join(" ", curve.GetValuesByDepth().Take(5))
                    : channel2D != null ? string.Join(" ", channel2D.ValueSet.GetSamples(0).Take(5)) : "";
                Console.WriteLine("  {0} [{1}] {2}, {3} values: {4}", channel.Name, channel.Units,
                    channel.Kind != null ? channel.Kind.ToString() : channel.GetType().Name, count, first);
            }
            foreach (Parameter<object> parameter in log.Parameters)
                Console.WriteLine("  {0} = {1} {2}", parameter.Name, parameter.Value, parameter.Units);
        }

        /// <summary>
        /// Writes the log through the export process whose filter names the file's extension, with
        /// the wizard pages' defaults.
        /// </summary>
        private static bool Export(WellLog log, string path)
        {
            string pattern = "*" + Path.GetExtension(path);
            ExportProcess process = ExportWizardStarter.CreateProcesses()
                .FirstOrDefault(p => p.Filter.Split('|').Any(f => f.Split(';').Any(x => string.Equals(x.Trim(), pattern, StringComparison.OrdinalIgnoreCase))));
            if (process == null)
            {
                Console.Error.WriteLine(path + ": no export format for " + pattern);
                return false;
            }
            ExportDataWizardModel wizard = ExportWizardStarter.CreateWizard(process);
            SelectExportDataPageViewModel select = (SelectExportDataPageViewModel)wizard.CurrentPage;
            // What ticking the log's box does: the box sets IsSelected, then runs SelectCommand.
            TALBERO.Data.View.ObservationViewModel observation = select.ObservationCollectionViewModel.ObservationSet.First(o => o.Data == log);
            observation.IsSelected = true;
            select.ObservationCollectionViewModel.SelectCommand.Execute(observation);
            while (wizard.CurrentPage != null)
                wizard.NextCommand.Execute();
            process.FileName = path;
            bool done = process.Run();
            Console.WriteLine(done ? "exported " + path : path + ": export failed");
            return done;
        }
    }
}
