using System;

namespace TALBERO.Data
{
    /// <summary>
    /// Представляет данные для события, вызываемого при успешной загрузке проекта с ракурсами в приложение.
    /// </summary>
    public class ProjectLoadedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the project that has just been loaded to subscribers of the load event.
        /// </summary>
        private GlobalData data;

        /// <summary>
        /// Возвращает загруженный проект
        /// </summary>
        public GlobalData Loaded
        {
            get
            {
                return data;
            }
        }

        /// <summary>
        /// Создает новый экземпляр класса ProjectLoadedEventArgs
        /// </summary>
        /// <param name="loaded"></param>
        public ProjectLoadedEventArgs(GlobalData loaded)
        {
            data = loaded;
        }
    }

    /// <summary>
    /// Представляет данные для события, вызываемого перед закрытием предыдущего проекта.
    /// </summary>
    public class ProjectClosingEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the project that is about to close, so subscribers can still read it before it
        /// goes away.
        /// </summary>
        private GlobalData data;

        /// <summary>
        /// Возвращает закрываемый проект
        /// </summary>
        public GlobalData Closing
        {
            get
            {
                return data;
            }
        }

        /// <summary>
        /// Создает новый экземпляр класса ProjectClosingEventArgs
        /// </summary>
        /// <param name="closing"></param>
        public ProjectClosingEventArgs(GlobalData closing)
        {
            data = closing;
        }
    }
}
