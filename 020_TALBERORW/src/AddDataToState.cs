/*
 * Final data step of the load sequence: every log held by each loader is passed to
 * GlobalDataValidator.AddWellLog with WLDATA.Instance, then the processor moves to
 * ProcessCloseState.
 */
using TALBERO.Base;
using TALBERO.Data;

namespace TALBERO.RW
{
    /// <summary>
    /// Состояние добавления загруженных каротажей в общие данные.
    /// </summary>
    internal class AddDataToState : DataLoadManagerState
    {
        internal AddDataToState(LoadProcessor processor)
            : base(processor)
        {
        }

        internal override void DoAction()
        {
            foreach (var loader in Processor.Loaders)
            {
                foreach (var wellLog in loader.Logs)
                {
                    GlobalDataValidator.AddWellLog(WLDATA.Instance, wellLog);
                }

                // DisposeItems is cleared on each loader's log collection only after all of its
                // logs have been handed over.
                loader.Logs.DisposeItems = false;
            }

            Processor.Next();
        }

        protected override DataLoadManagerState NextState()
        {
            return new ProcessCloseState(Processor);
        }
    }
}
