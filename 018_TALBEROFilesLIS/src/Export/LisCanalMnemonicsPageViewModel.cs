/*
 * Wizard page that edits the mnemonics and units of each exported canal. Initialize rebuilds one
 * LisCanalViewModel per ExportLisCanal of the process. TransferData pushes each row's edits back
 * to its canal. OnGetError reports the first problem in list order: either a row's own validation
 * error or a mnemonic used by more than one row.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TALBERO.Writing;

namespace TALBERO.Files.LIS.Export
{
    public class LisCanalMnemonicsPageViewModel : ExportPageViewModel
    {
        #region [Public Methods]

        public LisCanalMnemonicsPageViewModel(ExportProcess process)
            : base(process)
        {

        }

        protected override void UnsubscribeEvents()
        {
        }

        #endregion [Public Methods]

        #region [Private Fields]

        /// <summary>
        /// Only Initialize changes this collection, clearing it first, so calling it again does not
        /// duplicate rows.
        /// </summary>
        private readonly ObservableCollection<LisCanalViewModel> canals = new ObservableCollection<LisCanalViewModel>();

        #endregion [Private Fields]

        #region [Protected Methods]

        protected override void TransferData()
        {
            foreach (LisCanalViewModel canal in this.Canals)
            {
                canal.TransferData();
            }
        }

        protected override void Initialize()
        {
            canals.Clear();
            // The process must be an ExportLis. With any other type the as-cast yields null and
            // the property access throws.
            IEnumerable<ExportLisCanal> exportCanals = (this.Process as ExportLis).ExportLisCanals;
            foreach (ExportLisCanal toExport in exportCanals)
            {
                canals.Add(new LisCanalViewModel(toExport));
            }
        }

        #endregion [Protected Methods]

        #region [Public Properties]

        public IEnumerable<LisCanalViewModel> Canals
        {
            get { return canals; }
        }

        #endregion [Public Properties]

        #region [DataErrorInfo Members]

        /// <summary>
        /// Rows are checked in order, and a row's own error takes precedence over the duplicate
        /// check. If two rows are both "GR", the first of them yields DuplicateMnemonics formatted
        /// with "GR".
        /// </summary>
        protected override string OnGetError()
        {
            foreach (LisCanalViewModel canal in this.Canals)
            {
                if (!string.IsNullOrEmpty(canal.Error))
                {
                    return canal.Error;
                }
                else
                {
                    if (this.IsDuplicateMnemonics(canal.Mnemonics))
                    {
                        return string.Format(System.Globalization.CultureInfo.CurrentCulture, LISResources.DuplicateMnemonics, canal.Mnemonics);
                    }
                }
            }

            return base.OnGetError();
        }

        #endregion [DataErrorInfo Members]

        #region [Private Methods]

        private bool IsDuplicateMnemonics(string mnemonics)
        {
            // Compares with exact, case-sensitive string equality, and counts the row itself, so a
            // match needs more than one.
            return this.Canals.Count(viewModel => viewModel.Mnemonics == mnemonics) > 1;
        }

        #endregion [Private Methods]

    }
}
