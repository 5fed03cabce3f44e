/*
 * Editable copy of the sample and delay mnemonics of one wave signal. The constructor copies both
 * values, and edits and their length validation stay in this object. TransferData writes them back
 * to the wrapped LisWaveSignalMnemonics.
 */
using System;
using System.ComponentModel.DataAnnotations;
using TALBERO.WPF.ViewModels;

namespace TALBERO.Files.LIS.Export
{
    public class LisWaveSignalMnemonicsViewModel : ViewModel
    {
        private LisWaveSignalMnemonics waveSignalMnemonics;

        protected override void UnsubscribeEvents()
        { }

        internal LisWaveSignalMnemonicsViewModel(LisWaveSignalMnemonics waveSignalMnemonics)
        {
            this.waveSignalMnemonics = waveSignalMnemonics;
            this.SampleMnemonics = waveSignalMnemonics.SampleMnemonics;
            this.DelayMnemonics = waveSignalMnemonics.DelayMnemonics;
        }

        /// <summary>
        /// Channel name, followed by its observation in parentheses when one exists, e.g. channel
        /// GR with observation Run1 gives "GR (Run1)".
        /// </summary>
        public String NameWithObservation
        {
            get
            {
                String name = waveSignalMnemonics.Canal.Name;
                TALBERO.Data.WellLog observation = TALBERO.Data.DataQuery.GetObservation(waveSignalMnemonics.Canal);
                if (observation != null)
                {
                    name += " (" + observation.Name + ")";
                }
                return name;
            }
        }

        /// <summary>
        /// The sample mnemonic must be 1 to 4 characters; the delay mnemonic below may be empty but
        /// not longer than 4.
        /// </summary>
        [StringLength(4, MinimumLength = 1, ErrorMessageResourceType = typeof(LISResources),
            ErrorMessageResourceName = "MnemonicLengthError")]
        public String SampleMnemonics { get; set; }

        [StringLength(4, ErrorMessageResourceType = typeof(LISResources),
            ErrorMessageResourceName = "MnemonicLengthError")]
        public String DelayMnemonics { get; set; }

        /// <summary>
        /// Matches the 4-character limit of the validation attributes.
        /// </summary>
        public static Int32 MnemonicsMaxLength => 4;

        /// <summary>
        /// Copies both values unconditionally; validation results are not consulted here.
        /// </summary>
        internal void TransferData()
        {
            this.waveSignalMnemonics.DelayMnemonics = this.DelayMnemonics;
            this.waveSignalMnemonics.SampleMnemonics = this.SampleMnemonics;
        }
    }
}
