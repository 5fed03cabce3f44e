using System;

namespace TALBERO.Reading {

/// <summary>
///   <see cref="IOExceptionEventArgs" /> for <see cref="System.IO.IOException" /> errors in
///   <see cref="DataLoadManager" />;
/// </summary>
public class IOExceptionEventArgs : EventArgs {

  /// <summary>
  ///   Initializes a new instance of the <see cref="IOExceptionEventArgs" /> class.
  /// </summary>
  /// <param name="fileName">Name of the file.</param>
  /// <param name="exception">The exception.</param>
  internal IOExceptionEventArgs(string fileName, Exception exception) {
    // Any exception from writing the protocol is passed on here, not only IOException.
    FileName = fileName;
    Exception = exception;
  }

  /// <summary>
  ///   Gets the name of the file.
  /// </summary>
  /// <value>
  ///   The name of the file.
  /// </value>
  public string FileName { get; private set; }

  /// <summary>
  ///   Gets the exception.
  /// </summary>
  /// <value>
  ///   The exception.
  /// </value>
  public Exception Exception { get; private set; }
}
}
