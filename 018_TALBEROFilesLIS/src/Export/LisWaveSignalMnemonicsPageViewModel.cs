/*
 * Export wizard page that lists one mnemonic editor per wave signal of the LIS export process.
 * Initialize rebuilds the editor list from the process, and TransferData copies every edited value
 * back. OnGetError returns the first editor error before falling back to the base check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TALBERO.Writing;

namespace TALBERO.Files.LIS.Export
{
    public class LisWaveSignalMnemonicsPageViewModel : ExportPageViewModel
    {
        private readonly ObservableCollection<LisWaveSignalMnemonicsViewModel> canals =
            new ObservableCollection<LisWaveSignalMnemonicsViewModel>();

        public LisWaveSignalMnemonicsPageViewModel(ExportProcess process) : base(process)
        { }

        protected override void UnsubscribeEvents()
        { }

        /// <summary>
        /// The page appears only when the export has at least one wave signal; the process is
        /// assumed to be an ExportLis.
        /// </summary>
        public override Boolean CanShow => (Process as ExportLis).WaveSignalMnemonics.Count > 0;

        protected override void TransferData()
        {
            foreach (LisWaveSignalMnemonicsViewModel item in this.Canals)
            {
                item.TransferData();
            }
        }

        protected override void Initialize()
        {
            // Cleared first so a repeated initialization does not duplicate rows.
            this.Canals.Clear();
            IEnumerable<LisWaveSignalMnemonics> collection =
                (Process as ExportLis).WaveSignalMnemonics;

            foreach (LisWaveSignalMnemonics canal in collection)
            {
                this.Canals.Add(new LisWaveSignalMnemonicsViewModel(canal));
            }
        }

        public ICollection<LisWaveSignalMnemonicsViewModel> Canals => this.canals;

        protected override String OnGetError()
        {
            // Editors are checked in list order, and only the first non-empty error is returned.
            foreach (LisWaveSignalMnemonicsViewModel item in this.Canals)
            {
                if (!String.IsNullOrEmpty(item.Error))
                {
                    return item.Error;
                }
            }
            return base.OnGetError();
        }
    }
}
