namespace TALBERO.Base.Units
{
    /// <summary>
    /// Физическая единица измерения температуры, используется в Международной системе единиц.
    /// Физическая единица измерения термодинамической температуры.
    /// Кельвин равен 1/273,16 части термодинамической температуры тройной точки воды.
    /// А также единица измерения температуры по шкале Кельвина.
    /// </summary>
    public class Kelvin : TemperatureUnit
    {
        /// <summary>
        /// Kelvin is the base unit of TemperatureUnit, so it has no offset (Delta 0) and unit scale
        /// (Factor 1) against itself.
        /// </summary>
        public override double Delta
        {
            get { return 0; }
        }

        public override double Factor
        {
            get { return 1; }
        }

        public override string Name
        {
            get { return "Kelvin"; }
        }

        public override string Symbol
        {
            get { return "K"; }
        }

        public override string Plural
        {
            get { return "Kelvins"; }
        }
    }
}
