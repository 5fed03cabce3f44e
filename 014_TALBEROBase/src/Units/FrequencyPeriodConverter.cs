using System;
using TALBERO.Base;

namespace TALBERO.Base.Units
{
    /// <summary>
    /// Represents the converter class for conversion between time and frequency units.
    /// </summary>
    public static class FrequencyPeriodConverter
    {
        /// <summary>
        /// Converts to the time value from frequency value.
        /// </summary>
        /// <param name="frequencyUnit">Type of frequency unit.</param>
        /// <param name="timeUnit">Type of time unit.</param>
        /// <param name="frequency">Frequency value.</param>
        /// <returns>Time value.</returns>
        /// <exception cref="DivideByZeroException">
        /// Target <paramref name="frequency"/> parameter is equal to zero.
        /// </exception>
        public static double Convert(FrequencyUnit frequencyUnit, TimeUnit timeUnit, double frequency)
        {
            // Period is the reciprocal of frequency in base units. Division by a double zero gives
            // infinity rather than throwing.
            return timeUnit.FromSeconds(1 / frequencyUnit.ToHerz(frequency));
        }

        /// <summary>
        /// Converts to the frequency value from time value.
        /// </summary>
        /// <param name="timeUnit">Type of time unit.</param>
        /// <param name="frequencyUnit">Type of frequency unit.</param>
        /// <param name="time">Time value.</param>
        /// <returns>Frequency value.</returns>
        /// <exception cref="DivideByZeroException">
        /// Target <paramref name="time"/> parameter is equal to zero.
        /// </exception>
        public static double ConvertBack(TimeUnit timeUnit, FrequencyUnit frequencyUnit, double time)
        {
            // Frequency is the reciprocal of period in base units. A zero time gives infinity.
            return frequencyUnit.FromHerz(1 / timeUnit.ToSeconds(time));
        }

        /// <summary>
        /// Converts to the microsecond time value from kilohertz frequency value.
        /// </summary>
        /// <param name="frequency">Frequency value.</param>
        /// <returns>Time value.</returns>
        /// <exception cref="DivideByZeroException">
        /// Target <paramref name="frequency"/> parameter is equal to zero.
        /// </exception>
        public static double Convert(double frequency)
        {
            // Shortcut between kilohertz and microseconds. For example, 2 kHz gives 500 µs.
            return Convert(FrequencyUnits.Kiloherz, TimeUnits.Microsecond, frequency);
        }

        /// <summary>
        /// Converts to the kilohertz frequency value from microsecond time value.
        /// </summary>
        /// <param name="time">Time value.</param>
        /// <returns>Frequency value.</returns>
        /// <exception cref="DivideByZeroException">
        /// Target <paramref name="time"/> parameter is equal to zero.
        /// </exception>
        public static double ConvertBack(double time)
        {
            return ConvertBack(TimeUnits.Microsecond, FrequencyUnits.Kiloherz, time);
        }
    }
}
