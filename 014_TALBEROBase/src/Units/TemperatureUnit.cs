namespace TALBERO.Base.Units
{
    /// <summary>
    /// Линейный единица температуры, от которого наследуются
    /// единицы измерения температуры.
    /// </summary>
    public abstract class TemperatureUnit : LinearUnit
    {
        /// <summary>
        /// Конвертирует любую температурную единицу измерения в базовую
        /// температурную единицй измерения — Кельвин.
        /// </summary>
        public double ToKelvin(double value)
        {
            // Kelvin is the base unit. Both directions just rename LinearUnit's ToBase and
            // FromBase, so each unit's Delta and Factor are stated relative to kelvin.
            return ToBase(value);
        }

        /// <summary>
        /// Конвертирует температуру из базовой единицы измерения — Кельвинов,
        /// в текущую единицу измерения структуры.
        /// </summary>
        public double FromKelvin(double value)
        {
            return FromBase(value);
        }
    }
}
