/*
 * Last state of the load sequence: it writes the protocol, raises the closed notification and
 * returns no next state.
 */
using TALBERO.Base;

namespace TALBERO.RW
{
    /// <summary>
    /// Состояние закрытия процесса загрузки.
    /// </summary>
    internal class ProcessCloseState : DataLoadManagerState
    {
        internal ProcessCloseState(LoadProcessor processor)
            : base(processor)
        {
        }

        internal override void DoAction()
        {
            Processor.WriteProtocol();
            Processor.RaiseProcessClosed();
        }

        protected override DataLoadManagerState NextState()
        {
            return null;
        }
    }
}
