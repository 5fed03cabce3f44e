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
    Filling
  }
}
