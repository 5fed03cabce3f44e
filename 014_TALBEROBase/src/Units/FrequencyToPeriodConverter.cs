/*
 * Turns a frequency into a period and back by taking the reciprocal in base units, hertz and
 * seconds, then converting to the target unit.
 */
namespace TALBERO.Base.Units
{
    /// <summary>
    /// Класс, предназначенный для конвертации частоты в период.
    /// </summary>
    public static class FrequencyToPeriodConverter
    {
        public static double Convert(FrequencyUnit frequencyUnit, TimeUnit timeUnit, double frequency)
        {
            return timeUnit.FromSeconds(1 / frequencyUnit.ToHerz(frequency));
        }

        public static double ConvertBack(TimeUnit timeUnit, FrequencyUnit frequencyUnit, double time)
        {
            return frequencyUnit.FromHerz(1 / timeUnit.ToSeconds(time));
        }

        /// <summary>
        /// Uses FrequencyUnits.Kiloherz and TimeUnits.Microsecond, so 2 kilohertz gives 500
        /// microseconds.
        /// </summary>
        public static double Convert(double frequency)
        {
            return Convert(FrequencyUnits.Kiloherz, TimeUnits.Microsecond, frequency);
        }

        public static double ConvertBack(double time)
        {
            return ConvertBack(TimeUnits.Microsecond, FrequencyUnits.Kiloherz, time);
        }
    }
}
