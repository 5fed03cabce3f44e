using System.Collections.Generic;

namespace TALBERO.Reading {

/// <summary>
///   <see cref="FormatDetectionEventArgs" /> for <see cref="DataLoadManager.FilesFormatsDetectedEvent" />.
/// </summary>
public class FormatDetectionEventArgs : System.EventArgs {

  /// <summary>
  /// Keyed by file path; handlers may change SelectedLoader in the values to choose a loader before
  /// calling Next.
  /// </summary>
  private IDictionary<string, FormatDetectionLoaders> filesFormatDetectionDictionary;

  /// <summary>
  ///   Initializes a new instance of the <see cref="FormatDetectionEventArgs" /> class.
  /// </summary>
  /// <param name="filesFormatDetectionDictionary">The files format detection dictionary.</param>
  internal FormatDetectionEventArgs(IDictionary<string, FormatDetectionLoaders> filesFormatDetectionDictionary) {
    this.filesFormatDetectionDictionary = filesFormatDetectionDictionary;
  }

  /// <summary>
  ///   Gets the files format detection dictionary.
  /// </summary>
  public IDictionary<string, FormatDetectionLoaders> FilesFormatDetectionDictionary {
    get { return filesFormatDetectionDictionary; }
  }
}
}
