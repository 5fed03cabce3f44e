/*
 * Keeps an on/off flag as the byte 1 or 0 and shows it through the ON and OFF resource strings.
 */
namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// tip dannyh STATUS
    /// </summary>
    internal class STATUS
    {
        #region Nested classes

        #region Member Variables

        /// <summary>
        /// Only 0 or 1 is ever stored here, since the Value setter maps true to 1 and false to 0.
        /// </summary>
        private byte statusvalue;

        #endregion

        #region Properties

        public bool Value
        {
            get
            {
                return statusvalue == 1;
            }
            set
            {
                if (value)
                {
                    statusvalue = 1;
                }
                else
                {
                    statusvalue = 0;
                }
            }
        }

        #endregion

        #region Construktions

        public STATUS()
        {
            statusvalue = 0;
        }

        #endregion

        #region Methods

        /// <summary>
        /// zpětný převod do zobrazitelného formátu
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Tests the stored byte directly, matching the Value getter, so a new instance shows
            // OFF.
            if (statusvalue == 1)
            {
                return DlisIdentifierResource.ON;
            }
            return DlisIdentifierResource.OFF;
        }

        #endregion

        #endregion


    }
}
