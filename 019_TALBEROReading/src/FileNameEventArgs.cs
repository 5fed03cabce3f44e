namespace TALBERO.Reading {

/// <summary>
///   <see cref="FileNameEventArgs" /> for TALBERO Survey data file loading EventHandlers.
/// </summary>
public class FileNameEventArgs : System.EventArgs {

  /// <summary>
  ///   Initializes a new instance of the <see cref="FileNameEventArgs" /> class.
  /// </summary>
  /// <param name="fileName">Name of the file.</param>
  internal FileNameEventArgs(string fileName) {
    // Carries the path of the file the notification is about; in the protocol event this is the
    // protocol file path.
    FileName = fileName;
  }

  /// <summary>
  ///   Gets the name of the file.
  /// </summary>
  /// <value>
  ///   The name of the file.
  /// </value>
  public string FileName { get; private set; }
}
}
