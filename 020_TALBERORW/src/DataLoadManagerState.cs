namespace TALBERO.RW
{
    /// <summary>
    /// Определяет интерфейс для каждого состояния в процессе загрузке файла.
    /// </summary>
    public abstract class DataLoadManagerState
    {
        #region Fields and properties

        /// <summary>
        /// Объект класса LoadProcessor.
        /// </summary>
        protected LoadProcessor Processor { get; private set; }

        #endregion

        #region Protected Constructor

        /// <summary>
        /// Создает экземпляр класса <see cref="DataLoadManagerState"/>.
        /// </summary>
        /// <param name="processor">Управляющий процессом загрузки.</param>
        internal DataLoadManagerState(LoadProcessor processor)
        {   
            Processor = processor; 
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Performs state-specific actions.
        /// </summary>
        internal abstract void DoAction();
        #endregion

        #region NextSate methods

        /// <summary>
        /// Moves data load process to the next state.
        /// </summary>
        internal void Next()
        {
            // NextState can have side effects, for example building the loaders list, so it is
            // called exactly once for each Next.
            Processor.ChangeState(NextState());
        }

        /// <summary>
        /// Returns the next state of the file load process.
        /// </summary>
        /// <returns>Next state of the process.</returns>
        protected abstract DataLoadManagerState NextState();

        /// <summary>
        /// Переход к следующей специфической загрузке. Если это конец данной специфической загрузки, то
        /// вторичный переход к другой специфической загрузки, если это конец файла, то к другому файлу.
        /// </summary>
        protected internal virtual void Skip()
        {
            // The abort notice goes out before the state changes, so handlers still see the file
            // that was skipped as CurrentDataFile.
            Processor.RaiseDataFileLoadAborted();
            Processor.ChangeState(this.NextDataFile());
        }

        /// <summary>
        /// Determines next state base on value of settings property.
        /// </summary>
        /// <returns>Next load state.</returns>
        protected DataLoadManagerState NextDataFile()
        {
            // The order is: next file of the same loader, then the next loader, and once both run
            // out, the final add-data state.
            DataFile dataFile = Processor.NextDataFile();

            if (dataFile != null)
                return new DataFileLoadState(Processor, dataFile);

            FileLoader loader = Processor.NextFormat();

            if (loader != null)
                return new FormatLoadingState(Processor, loader);

            return new AddDataToState(Processor);
        }

        /// <summary>
        /// Отмена загрузки файла.
        /// </summary>
        protected internal virtual void Cancel()
        {
            // The state is cleared before Dispose, so Next, Skip or Cancel coming from handlers
            // afterwards do nothing.
            Processor.ChangeState(null);
            Processor.Dispose();
        }
        #endregion
    }
}
