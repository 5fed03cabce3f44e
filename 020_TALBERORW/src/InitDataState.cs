/*
 * Initializes the current data file, surrounded by initializing and initialized notifications, and
 * routes the load from the result. A successful Init leads to user data selection. A false result
 * or an exception raises an error event and moves on to the next data file.
 */
using System;

using TALBERO.Base;

namespace TALBERO.RW
{
    /// <summary>
    /// Состояние инициализации данных.
    /// </summary>
    internal class InitDataState : DataLoadManagerState
    {
        /// <summary>
        /// Флаг включения инициализации.
        /// </summary>
        private bool isInitialized;
        
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="InitDataState" />.
        /// </summary>
        /// <param name="processor">LoadProcessor.</param>
        internal InitDataState(LoadProcessor processor)
            : base(processor)
        {
        }

        /// <inheritdoc/>
        internal override void DoAction()
        {
            try
            {
                Processor.RaiseDataInitializing();
                isInitialized = Processor.CurrentDataFile.Init();
            }
            catch (Exception e)
            {
                // Any exception from the event or from Init counts as a failed initialization. It
                // is logged and not rethrown, so the sequence still advances.
                isInitialized = false;
                TALBERO.Base.Logger.WriteException(e);
            }

            Processor.RaiseDataInitialized();

            if (!isInitialized)
            {
                Processor.RaiseInitDataFileError();
            }

            Processor.Next();
        }

        /// <inheritdoc/>
        protected override DataLoadManagerState NextState()
        {
            // isInitialized was set in DoAction, which must run before this transition.
            if (isInitialized)
            {
                return new SelectUserDataState(Processor);
            }
            else
            {
                return NextDataFile();
            }
        }
    }
}
