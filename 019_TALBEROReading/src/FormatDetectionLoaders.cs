using System.Collections.Generic;
using System.Linq;

namespace TALBERO.Reading {

/// <summary>
///   Lists all behaviours of file loading.
/// </summary>
public class FormatDetectionLoaders {

  private readonly IList<FileLoader> possibleLoaders;

  private readonly IList<FileLoader> sureLoaders;

  /// <summary>
  /// The lists are stored as given, not copied, so later changes to them are visible through this
  /// object.
  /// </summary>
  internal FormatDetectionLoaders(IList<FileLoader> sureLoaders, IList<FileLoader> possibleLoaders) {
    this.sureLoaders = sureLoaders;
    this.possibleLoaders = possibleLoaders;
    ApplyDefaultLoader();
  }

  /// <summary>
  ///   Gets or sets the selected loader.
  /// </summary>
  public FileLoader SelectedLoader {
    get;
    set;
  }

  /// <summary>
  ///   Gets the possible loaders for file format.
  /// </summary>
  public IList<FileLoader> PossibleLoaders {
    get { return possibleLoaders; }
  }

  /// <summary>
  ///   Sure loaders that can load given file.
  /// </summary>
  public IList<FileLoader> SureLoaders {
    get { return sureLoaders; }
  }

  /// <summary>
  ///   Applies the default loader, using first sure loader and
  ///   first possible loader.
  /// </summary>
  private void ApplyDefaultLoader() {
    // A sure match wins over a possible one; when both lists are empty, SelectedLoader stays null
    // and the file is later reported as having no format.
    if (SureLoaders.Count > 0)
      SelectedLoader = SureLoaders.First();
    else if (PossibleLoaders.Count > 0)
      SelectedLoader = PossibleLoaders.First();
  }
}
}
