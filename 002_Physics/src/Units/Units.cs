namespace Physics.Units
{
	/// <summary>
	/// Shared unit instances for constants and formulas.
	/// </summary>
	public static class Units
	{
		public static readonly Unit Second = new Second();
		public static readonly Unit Joule = new Kilogram() * (new Metre() ^ 2) / (new Second() ^ 2);
	}
}
