/*
 * Works out which file loaders can read each selected file, then cuts the manager's loader list
 * down to the loaders that get files. DoAction records the sure and possible loaders for each path
 * and raises the detected request, so a handler can change each selection. When Next reaches
 * NextState, the selections become data files on their loaders, and the manager moves on to the
 * first such loader or to closing. With no handler, Next runs at once inside DoAction.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TALBERO.Base;
using TALBERO.Tmpl;

namespace TALBERO.Reading {

/// <summary>
///   Detects the format of the selected files.
/// </summary>
public class DetectFilesFormatState : DataLoadManagerState {

  /// <summary>
  /// Keyed by path, so a path listed twice in FilePathSet makes Add throw.
  /// </summary>
  internal IDictionary<string, FormatDetectionLoaders> formatDetectionLoaders =
    new Dictionary<string, FormatDetectionLoaders>();

  /// <summary>
  ///   Initializes a new instance of the <see cref="DetectFilesFormatState" /> class.
  /// </summary>
  /// <param name="manager">The manager.</param>
  public DetectFilesFormatState(DataLoadManager manager) : base(manager) {}

  /// <summary>
  ///   Changes the manager state to <see cref="FormatLoadingState" /> for the first loader,
  ///   or to <see cref="ProcessCloseState" /> if there is none.
  /// </summary>
  protected override DataLoadManagerState NextState() {
    // Must run before the count check, since it rebuilds the loader list from the selections.
    CreateLoadersList();

    Manager.RaiseDataFileListCreated();

    if (Manager.FormatLoaders.Count > 0)
      return new FormatLoadingState(Manager, Manager.FormatLoaders.First());
    else
      return new ProcessCloseState(Manager);
  }

  internal override void DoAction() {
    Manager.RaiseFilesFormatsDetecting();

    // A preset loader is the only one probed; otherwise every registered loader is tried.
    if (Manager.CurrentLoader != null)
      foreach (string filePath in Manager.FilePathSet) {
        var sureFileFormatLoaders = new List<FileLoader>();
        var possibleFileFormatLoaders = new List<FileLoader>();
        // Missing files get Impossible without asking a loader, so they end up with no selected
        // loader.
        DataFormatDetection formatDetection = File.Exists(filePath)
                                                ? Manager.CurrentLoader.DetectFormat(filePath)
                                                : DataFormatDetection.Impossible;
        if (formatDetection == DataFormatDetection.Sure)
          sureFileFormatLoaders.Add(Manager.CurrentLoader);
        else if (formatDetection == DataFormatDetection.Possible)
          possibleFileFormatLoaders.Add(Manager.CurrentLoader);

        formatDetectionLoaders.Add(filePath, new FormatDetectionLoaders(sureFileFormatLoaders, possibleFileFormatLoaders));
      }
    else
      foreach (string filePath in Manager.FilePathSet) {
        var sureFileFormatLoaders = new List<FileLoader>();
        var possibleFileFormatLoaders = new List<FileLoader>();

        foreach (FileLoader loader in Manager.FormatLoaders) {
          DataFormatDetection formatDetection = File.Exists(filePath)
                                                  ? loader.DetectFormat(filePath)
                                                  : DataFormatDetection.Impossible;
          if (formatDetection == DataFormatDetection.Sure)
            sureFileFormatLoaders.Add(loader);
          else if (formatDetection == DataFormatDetection.Possible)
            possibleFileFormatLoaders.Add(loader);
        }

        formatDetectionLoaders.Add(filePath, new FormatDetectionLoaders(sureFileFormatLoaders, possibleFileFormatLoaders));
      }
    Manager.RaiseFilesFormatsDetected(formatDetectionLoaders);
  }

  private void CreateLoadersList() {
    Manager.FormatLoaders.Clear();

    foreach (var fileName in formatDetectionLoaders.Keys) {
      // Read after the detected event, so a handler's choice replaces the default.
      var loader = formatDetectionLoaders[fileName].SelectedLoader;

      // Example: paths a and b select X, and c selects none. FormatLoaders becomes [X] holding a
      // and b, and c raises the not-defined error.
      if (loader != null && (Manager.CurrentLoader == null || Manager.CurrentLoader == loader)) {
        if (loader.AddDataFile(fileName) != null) {
          if (Manager.FormatLoaders.Contains(loader))
            continue;

          Manager.FormatLoaders.Add(loader);
          continue;
        }

        Manager.RaiseCreateDataFileError(fileName);
        continue;
      }

      Manager.RaiseFormatNotDefinedError(fileName);
    }
  }
}
}
