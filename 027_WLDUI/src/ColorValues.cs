namespace WLDUI
{
    using FEM.Core;

    /// <summary>
    /// Течения параметра для целей раскраски
    /// </summary>
    public class ColorValues : TemplateData<double>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ColorValues()
            : base()
        {
        }
    }

}
