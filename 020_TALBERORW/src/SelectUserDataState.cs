using TALBERO.Base;

namespace TALBERO.RW
{
    /// <summary>
    /// Состояние выбора данных.
    /// </summary>
    internal class SelectUserDataState : DataLoadManagerState
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="SelectUserDataState" />.
        /// </summary>
        /// <param name="processor">LoadProcessor.</param>
        internal SelectUserDataState(LoadProcessor processor)
            : base(processor)
        {
        }

        /// <inheritdoc/>
        internal override void DoAction()
        {
            // Does not call Next, so loading waits until a handler of this event advances the
            // process.
            Processor.RaiseSelectUserData();
        }

        /// <inheritdoc/>
        protected override DataLoadManagerState NextState()
        {
            return new LoadDataState(Processor);
        }
    }
}
