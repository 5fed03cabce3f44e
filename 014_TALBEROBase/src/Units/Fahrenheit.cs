namespace TALBERO.Base.Units
{
    /// <summary>
    /// Внесистемная физическая единица измерения температуры. Названа в честь
    /// немецкого физика Габриеля Фаренгейта, который назвал их исходя из температуры
    /// человеческого тела примерно в 100 °F.
    /// </summary>
    public class Fahrenheit : TemperatureUnit
    {
        public override double Delta
        {
            // 0 °F is about 255.37 K.
            get { return 255.37; }
        }

        public override double Factor
        {
            // One degree Fahrenheit is 5/9 K. The cast makes the division floating-point, since
            // 5/9 in int is 0.
            get { return (double)5/9; }
        }

        public override string Name
        {
            get { return "Fahrenheit"; }
        }

        public override string Symbol
        {
            get { return "ºF"; }
        }

        public override string Plural
        {
            get { return "Fahrenheit"; }
        }
    }
}
