/*
 * Row model for one exported canal that holds editable copies of its mnemonic and units. The
 * constructor copies the values in, and only TransferData writes them back, so edits stay off the
 * canal until the page transfers them. NameWithObservation labels the row with the canal's name
 * and its observation, if any.
 */
using System.ComponentModel.DataAnnotations;
using TALBERO.Data;
using TALBERO.Writing;

namespace TALBERO.Files.LIS.Export
{
    public class LisCanalViewModel : TALBERO.WPF.ViewModels.ViewModel
    {
        #region [Public Methods]

        internal LisCanalViewModel(ExportLisCanal lisCanal)
        {
            this.Canal = lisCanal;
            this.Mnemonics = lisCanal.Mnemonics;
            this.Units = lisCanal.Units;
        }

        protected override void UnsubscribeEvents()
        {
        }

        #endregion [Public Methods]

        #region [Public Properties]

        internal ExportLisCanal Canal { get; private set; }

        public string NameWithObservation
        {
            get
            {
                // When DataQuery finds an observation, its name is appended in parentheses.
                // Otherwise the canal name stands alone.
                string result = this.Canal.Canal.Name;
                WellLog observation = DataQuery.GetObservation(this.Canal.Canal);
                if (observation != null)
                {
                    result += " (" + observation.Name + ")";
                }

                return result;
            }
        }

        /// <summary>
        /// A mnemonic must be 1 to 4 characters, while units may be empty and have at most 4.
        /// </summary>
        [StringLength(4, MinimumLength = 1, ErrorMessageResourceType = typeof(LISResources), ErrorMessageResourceName = "MnemonicLengthError")]
        public string Mnemonics
        {
            get;
            set;
        }

        [StringLength(4, ErrorMessageResourceType = typeof(LISResources), ErrorMessageResourceName = "UnitsLengthError")]
        public string Units
        {
            get;
            set;
        }

        /// <summary>
        /// Duplicates the limit of 4 in the StringLength attribute above, so the two must be kept
        /// equal.
        /// </summary>
        public static int MnemonicsMaxLength
        {
            get { return 4; }
        }

        #endregion [Public Properties]

        #region [Internal Methods]

        internal void TransferData()
        {
            this.Canal.Mnemonics = this.Mnemonics;
            this.Canal.Units = this.Units;
        }

        #endregion [Internal Methods]

    }
}
