using System.Linq;

namespace TALBERO.RW
{
    /// <summary>
    /// Класс, определяющий состояние "Загрузка формата".
    /// </summary>
    internal class FormatLoadingState : DataLoadManagerState
    {
        #region Constructors

        /// <summary>
        /// Создает экземпляр класса FormatLoadingState.
        /// </summary>
        /// <param name="processor">Основной класс для работы с DataLoadManager.</param>
        /// <param name="loader">Текущий загрузчик.</param>
        internal FormatLoadingState(LoadProcessor processor, FileLoader loader)
            : base(processor)
        {
            this.loader = loader;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Действия в состоянии.
        /// </summary>
        internal override void DoAction()
        {
            // CurrentLoader must be set before Next, since NextDataFile and NextFormat work
            // relative to it.
            Processor.CurrentLoader = loader;
            Processor.Next();
        }

        /// <summary>
        /// Определяет следующее состояние.
        /// </summary>
        /// <returns>Следующее состояние.</returns>
        protected override DataLoadManagerState NextState()
        {
            // This expects the loader to have at least one data file; CreateLoadersList only adds
            // loaders that do. First() throws on an empty list.
            return new DataFileLoadState(Processor, loader.DataFileList.First());
        }

        #endregion

        #region Fields

        /// <summary>
        /// Текущий загрузчик.
        /// </summary>
        private FileLoader loader;

        #endregion
    }
}
