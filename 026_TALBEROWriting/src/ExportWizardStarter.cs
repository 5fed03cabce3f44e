/*
 * Starts an export by discovering every ExportProcess subclass whose CanRun passes and offering
 * them in one save dialog. The dialog's filter is all the processes' filters joined together, and
 * the chosen filter index is mapped back to its process. That process then goes through its
 * wizard, gets the chosen file name and runs in a modal long-process view whose messages name the
 * file. The second Run skips discovery and the dialog, taking the process and path from the
 * caller. CreateWizard picks the wizard model type from the process's own assembly.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using TALBERO.Base;
using TALBERO.WPF.Views;

namespace TALBERO.Writing {
    public static class ExportWizardStarter {
        public static void Run() {
            IList<ExportProcess> processList = CreateProcesses();
            // With no runnable process no dialog is shown at all.
            if (processList.Count == 0) return;
            var exportWindowFilter = CreateFilesFilterExtension(processList);
            var saveFileDialog = new SaveFileDialog {Filter = exportWindowFilter};
            // ShowDialog returns bool?, so both a cancel (false) and a closed dialog (null) stop
            // here.
            if (saveFileDialog.ShowDialog() != true) return;
            // The filter string is built in processList order, and one process's filter may hold
            // several description|pattern pairs.
            var filterIndex = ProcessIndexOfFilter(processList, saveFileDialog.FilterIndex);
            // The wizard runs before FileName is assigned, and a cancelled wizard returns without
            // running the process.
            if (filterIndex < 0 || filterIndex >= processList.Count || !DoWizard(processList[filterIndex])) return;
            processList[filterIndex].FileName = saveFileDialog.FileName;
            // The long-process view model receives the process itself; success and error texts are
            // formatted with the file name chosen in the dialog.
            var longProcessViewModel = new LongProcessViewModel(processList[filterIndex])
                                           {
                                               Caption = processList[filterIndex].ProcessName,
                                               ResultSuccessMessage =
                                                   String.Format(ExportDataResource.ExportCompleted,
                                                                 processList[filterIndex].FileName),
                                               ResultErrorMessage =
                                                   String.Format(ExportDataResource.ExportProcessError,
                                                                 processList[filterIndex].FileName)
                                           };
            // ShowDialog blocks until the long-process window closes, so Run returns only after
            // that.
            var longProcessView = new LongProcessView(longProcessViewModel);           
            longProcessView.ShowDialog();            
        }

        /// <summary>
        /// No CanRun check or file dialog here; the caller supplies both the process and the target
        /// path.
        /// </summary>
        public static void Run(ExportProcess exportProcess, string filePath) {
            if(!DoWizard(exportProcess))
                return;
            exportProcess.FileName = filePath;
            var longProcessViewModel = new LongProcessViewModel(exportProcess)
                                           {
                                               Caption = exportProcess.ProcessName,
                                               ResultSuccessMessage =
                                                   String.Format(ExportDataResource.ExportCompleted,
                                                                 exportProcess.FileName),
                                               ResultErrorMessage =
                                                   String.Format(ExportDataResource.ExportProcessError,
                                                                 exportProcess.FileName)
                                           };
            var longProcessView = new LongProcessView(longProcessViewModel);
            longProcessView.ShowDialog();             
        }

        /// <summary>
        /// True only when the wizard window's dialog result is true; cancel or close gives false.
        /// </summary>
        private static bool DoWizard(ExportProcess exportProcess) {
            var win=new ExportDataWizard(CreateWizard(exportProcess));
            return win.ShowDialog() == true;
        }

        public static ExportDataWizardModel CreateWizard(ExportProcess exportProcess) {
            // Looks for ExportDataWizardModel subclasses in the assembly of the concrete process
            // type, so a process can ship its own wizard model.
            var wizardTypes = ClassManager.GetAssemblySubclasses(exportProcess.GetType().Assembly,
                                                                     typeof (ExportDataWizardModel));
            // When several subclasses are found only the first entry is used; with none the base
            // model is used.
            Type wizardType = wizardTypes.Count == 0
                                  ? typeof (ExportDataWizardModel)
                                  : wizardTypes[0];
            // The process is passed to CreateInstance; the as cast yields null if the created
            // object is not an ExportDataWizardModel.
            return wizardType.CreateInstance(exportProcess) as ExportDataWizardModel;
        }

        /// <summary>
        /// The process whose filter holds the 1-based filter pair index, or -1.
        /// </summary>
        private static int ProcessIndexOfFilter(IList<ExportProcess> processList, int filterIndex) {
            for (int i = 0; i < processList.Count; i++) {
                // Each description|pattern pair adds two parts to Split, so halving gives the pair
                // count. Example: filters "Text|*.txt" and "CSV|*.csv|All|*.*" with FilterIndex 3
                // give 3-1=2, then 2-2=0, returning 1. An index past all pairs returns -1.
                filterIndex -= processList[i].Filter.Split('|').Length / 2;
                if (filterIndex <= 0)
                    return i;
            }
            return -1;
        }

        private static string CreateFilesFilterExtension(IList<ExportProcess> processList) {
            var exportWindowFilter=String.Empty;
            foreach (var exportProcess in processList) {
                // A separator goes between filters only, never before the first, so the result
                // stays a valid alternating description|pattern list.
                if (!String.IsNullOrEmpty(exportWindowFilter))
                    exportWindowFilter += "|";
                exportWindowFilter += exportProcess.Filter;
            }
            return exportWindowFilter;
        }


        public static IList<ExportProcess> CreateProcesses() {
            var classManager = new ClassManager();
            classManager.RegisterClassHierarchy(typeof(ExportProcess), false);
            var processList=new List<ExportProcess>(classManager.ClassCount);
            for (int index = 0; index < classManager.ClassCount; index++) {
                // The as cast and null check drop any created instance that is not an
                // ExportProcess; CanRun then filters out processes that cannot run now.
                var standardProcess = classManager.CreateInstance(index) as ExportProcess;
                if(standardProcess!=null && standardProcess.CanRun())
                    processList.Add(standardProcess);
            }
            return processList;
        }
    }
}
