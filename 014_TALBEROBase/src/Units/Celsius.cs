namespace TALBERO.Base.Units
{
    /// <summary>
    /// Внесистемная единица измерения температуры, используемая почти повсеместно в бытовых
    /// условиях. Температура любого фазового перехода чистого вещества при давлении 760 мм рт.
    /// ст. или 101 325 Па, определяется по разности значений: на 1 °C отличается от температуры,
    /// измеряемой по шкале Кельвина.
    /// </summary>
    public class Celsius : TemperatureUnit
    {
        public override double Delta
        {
            // 0 °C equals 273.15 K, and one degree Celsius is the same step as one kelvin, hence
            // Factor 1.
            get { return 273.15; }
        }

        public override double Factor
        {
            get { return 1; }
        }

        public override string Name
        {
            get { return "Celsius"; }
        }

        public override string Symbol
        {
            get { return "ºC"; }
        }

        public override string Plural
        {
            get { return "Celsius"; }
        }
    }
}
