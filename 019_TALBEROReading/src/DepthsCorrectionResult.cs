using TALBERO.Data.Parameters;
using TALBERO.Reading.Templates;
using TALBERO.Data.Tables;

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
