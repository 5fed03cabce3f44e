namespace Physics
{
  /// <summary>
  /// Dimensionless comes first, so it is the default value 0 of this enum.
  /// </summary>
  public enum PhysicalDimension //Dimension of physical quantities (7 + 3)
  {
    Dimensionless,
    // The seven basic physical dimensions
    Length, //remember to edit Dimension.cs when adding more base units!!!!!
    Time,
    Mass,
    Temperature,
    ElectricCurrent,
    AmountOfSubstance,
    LuminousIntensity,
    // Information dimension
    Information,
    //Angles
    PlaneAngle, //rad (m/m) (s/s)
    SolidAngle, //sr (m2/m2)
  }  //PhysicalDimensions
}
