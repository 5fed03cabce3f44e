using TALBERO.Reading.Templates;

namespace TALBERO.Reading
{
  /// <summary>
  /// What was done to depths while reading.
  /// </summary>
  public enum DepthsCorrectionResult
  {
    NoCorrection,
    Correction,
    Filling,
    // The names the format loaders use: the depths were bad and are corrected, or filled.
    Bad = Correction, Correct = Correction, Fill = Filling
  }
}
