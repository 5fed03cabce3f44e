/*
 * Flat XML form of one parameter table row, with the four text fields copied in from a row and
 * back out.
 */
using TALBERO.Tmpl.Templates.Parameters;

namespace TALBERO.Tmpl.Templates.XmlSerialization
{
    public class ParametersTableRowXmlSerialization
    {
        #region Ctors

        public ParametersTableRowXmlSerialization()
        {

        }

        public ParametersTableRowXmlSerialization(ParametersTableRow row)
        {
            ParameterName = row.ParameterName;
            Mnemonic = row.Mnemonic;
            Units = row.Units;
            Description = row.Description;
        }

        #endregion

        #region Properties

        public string ParameterName { get; set; }
		
		public string Mnemonic { get; set; }
		
		public string Units { get; set; }
		
		public string Description { get; set; }

        #endregion

        #region Public

        /// <summary>
        /// Returns null when Mnemonic is null, empty or only whitespace, so an entry without a
        /// mnemonic yields no row. Otherwise it returns a new row with all four fields.
        /// </summary>
        public ParametersTableRow GetParametersTableRow()
        {
            if (!string.IsNullOrWhiteSpace(Mnemonic))
            {
                return new ParametersTableRow
                {
                    ParameterName = ParameterName,
                    Mnemonic = Mnemonic,
                    Units = Units,
                    Description = Description
                };
            }
            return null;
        }
        #endregion
    }
}
