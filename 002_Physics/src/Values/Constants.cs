using Physics.Values;
using Physics.Units;

namespace Physics.Values
{
    /// <summary>
    /// Fizikai állandók
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Plank constant
        /// </summary>
        public static readonly ScalarValue h = new ScalarValue(Units.Units.Joule * Units.Units.Second, 6.6260689633e-34);
    }
}
