/*
 * Base class for one wizard page bound to an ExportProcess. The wizard calls Initialize when the
 * page becomes current and TransferData when it is left.
 */
using TALBERO.WPF.ViewModels;

namespace TALBERO.Writing
{
    public abstract class ExportPageViewModel : ViewModel
    {
        protected internal abstract void TransferData();

        protected internal abstract void Initialize();

        protected ExportPageViewModel(ExportProcess process)
        {
            Process = process;
        }

        protected ExportProcess Process { get; private set; }

        /// <summary>
        /// Returning false makes the wizard skip this page.
        /// </summary>
        public virtual bool CanShow
        {
            get
            {
                return true;
            }
        }
    }
}
