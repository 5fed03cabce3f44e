using TALBERO.Base;

namespace TALBERO.RW
{
    /// <summary>
    /// Состяние старта загрузки файла.
    /// </summary>
    internal class DataFileLoadState : DataLoadManagerState
    {
        private DataFile dataFile;
        
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DataFileLoadState" />.
        /// </summary>
        /// <param name="processor">LoadProcessor.</param>
        /// <param name="dataFile">Загружаемый файл.</param>
        internal DataFileLoadState(LoadProcessor processor, DataFile dataFile)
            : base(processor)
        {
            this.dataFile = dataFile;
        }

        /// <inheritdoc/>
        internal override void DoAction()
        {
            // The loaders and later states read the file through CurrentDataFile, so it must be
            // set before the loading event is raised.
            Processor.CurrentDataFile = dataFile;
            Processor.RaiseDataFileLoading();
            Processor.Next();
        }

        /// <inheritdoc/>
        protected override DataLoadManagerState NextState()
        {
            // Every file passes through encoding detection next, even when its loader needs no
            // encoding.
            return new DefineEncodingState(Processor);
        }
    }
}
