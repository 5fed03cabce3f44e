using System;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using TALBERO.Base;

namespace TALBERO.RW
{
    /// <summary>
    /// Класс управления процессом загрузки файлов данных.
    /// </summary>
    /// 
    /// <description>
    /// <para>
    /// Класс определяет функциональность управления для загрузки файлов данных. Для этого класс реализует четыре
    /// этапа(состояния) процесса загрузки данных из файлов:
    /// 
    /// 1) определение(опознания) исходного формата загружаемого файла;
    /// 2) загрузки исходного формата файла в платформу;
    /// 3) сортирование данных загружаемого файла в платформу в заранее созданные поля или создание новых полей где необходимо;
    /// 4) запись сообщений, произошедших в этих трех этапах, в файл протокола.
    /// 
    /// Каждый класс для чтения определенного формата файла должен быть наследником класса FileLoader. Данный класс осуществляет поиск распознаваемых
    /// форматов загружаемого файла среди классов-наследников и со всеми найденными классами работает как со списком форматов.
    /// На первом этапе (состояние начальное), все форматы(класы-наследники FileLoader) проходят опознания или проверку этого файла - определение
    /// того, в каком формате записаны данные в файле. При загрузки могут быть выбраны сразу для всех или для каждого файла индивидуально,
    /// те загрузчики(наследники класса FileLoader) которые распознают загружаемый файл.
    /// 
    /// На втором этапе (состояние-загрузчик формата), происходит загрузка исходного формата(класы-наследники FileLoader) файла в платформу.
    /// 
    /// На третьем этапе (состояние загрузки файла), происходит загрузка данных файла в платформу в необходимые поля. Этот этап имеет дополнительные
    /// этапы,при определении какие данные должны быть загружены (выбор первичных данных или все данные) и как они должны быть загруженны - в
    /// дефолтные поля или все поля записать как новые.
    /// 
    /// На четвертом этапе (состояние окончания работы), сбор все информацию о процессе загрузки, составление с ней отчета и запись отчета в файл
    /// протокола.
    /// </para>
    /// </description>
    public class LoadProcessor : IDisposable
    {
        #region ------------ private and static fields ------------

        /// <summary>Коллекция полноз путей к загружаемым файлам(абсолютный путь). Устанавливается и устанавливается
        /// через свойство <see cref="FilePathSet"/>.</summary>
        private IEnumerable<string> filePathSet = null;

        /// <summary>Текущее состояние процесса(загрузки файлов).</summary>
        private DataLoadManagerState currentState = null;

        /// <summary>Коллекция загруженных файлов.</summary>
        private readonly IList<string> loadedFiles = new List<string>();

        /// <summary>Набор(менеджер) всех типов-загрузчиков. </summary>
        private ClassManager loadClassManager = new ClassManager();

        /// <summary>Список экземпляров всех типов-загрузчиков. </summary>
        private List<FileLoader> _loadersList = new List<FileLoader>();

        /// <summary>
        /// Файла протокола загрузки файла
        /// </summary>
        private static readonly string protocolFileName = Path.Combine(ApplicationExt.SettingsDirectory, LoadResources.DataLoadProtocolFileName);
        #endregion

        #region ------------ constructor ------------

        /// <summary>
        /// Конструктор. Создает список всех доступных типов-загрузчиков.
        /// </summary>
        public LoadProcessor()
        {
            // Registers FileLoader and every type derived from it; the instances are taken by
            // index right after, so registration has to come first.
            loadClassManager.RegisterClassHierarchy(typeof(FileLoader), inheritanceOnly: false);
            for (int i = 0; i < loadClassManager.ClassCount; i++)
            {
                // Any registered class that is not a FileLoader is dropped here, so Loaders can
                // hold fewer entries than ClassCount.
                var fileLoader = loadClassManager.GetInstance(i) as FileLoader;

                if (fileLoader != null)
                    _loadersList.Add(fileLoader);
            }
        }
        #endregion

        #region ------------ public properties ------------

        /// <summary>
        /// Режим асинхронного запуска.
        /// </summary>
        public bool IsAsyncRun { get; private set; }

        /// <summary>
        /// Коллекция полных путей к загружаемым файлам
        /// </summary>
        public IEnumerable<string> FilePathSet
        {
            get
            {
                return filePathSet;
            }

            set
            {
                filePathSet = value;
            }
        }

        /// <summary>
        /// Набор(менеджер) всех типов-загрузчиков.
        /// </summary>
        public IList<FileLoader> Loaders
        {
            get
            {
                return _loadersList;
            }
        }

        /// <summary>
        /// Текущий тип-загрузчик.
        /// </summary>
        public FileLoader CurrentLoader { get; set; } 

        /// <summary>
        /// Текущий файл данных.
        /// </summary>
        public DataFile CurrentDataFile { get; internal set; }

        /// <summary>
        /// Коллекция файлов данных.
        /// </summary>
        public IList<string> LoadedFiles
        {
            get
            {
                return loadedFiles;
            }
        }

        /// <summary>
        /// Протокол загрузки данных из файла в платформу.
        /// </summary>
        public static string ProtocolFileName
        {
            get
            {
                return protocolFileName;
            }
        }
        #endregion

        #region ------------ public methods ------------

        /// <summary>
        /// Запуск обработки в асинхронном режиме.
        /// </summary>
        public void Run()
        {
            // The flag is set before Reset and the first state, because DoAction of that state
            // runs at once inside ChangeState.
            IsAsyncRun = true;
            // Reset has to run before detection: it clears CurrentLoader, and a non-null
            // CurrentLoader would limit detection to that one loader.
            Reset();
            ChangeState(new DetectFilesFormatState(this));
        }

        /// <summary>
        /// Запуск обработки в синхронном режиме.
        /// </summary>
        public void RunSync()
        {
            // Same order as Run; only the IsAsyncRun flag differs, and this class itself does not
            // read it.
            IsAsyncRun = false;
            Reset();
            ChangeState(new DetectFilesFormatState(this));
        }

        /// <summary>
        /// Записывает сообщения, возникшие в процессе загрузки данных.
        /// </summary>
        internal void WriteProtocol()
        {
            try
            {
                // The protocol path lies under the settings directory, which may not exist yet, so
                // it is created before the file is opened.
                string dir = Path.GetDirectoryName(ProtocolFileName);

                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                // The StreamWriter overwrites any earlier protocol, so the file only ever holds
                // the log of the latest run.
                using (StreamWriter sw = new StreamWriter(ProtocolFileName))
                {
                    // Every loader in the list writes its own log part, in list order. After
                    // CreateLoadersList this means only the loaders that got files.
                    foreach (FileLoader loader in Loaders)
                        loader.Logger.WriteProtocol(sw);
                }

                // The success event is raised only after the writer is closed, so handlers that
                // read the file see it complete.
                RaiseWriteProtocol();
            }
            catch(Exception exc)
            {
                RaiseWriteProtocolError(exc);
            }
        }
        #endregion

        #region ------------ changing operation state ------------

        /// <summary>
        /// Переводит программу на следующее состоянии.
        /// </summary>
        /// <param name="dataLoadManagerState">Следующее состояние.</param>
        internal void ChangeState(DataLoadManagerState dataLoadManagerState)
        {
            // Passing null ends the process: it leaves no current state, and later Next, Skip and
            // Cancel calls do nothing.
            currentState = dataLoadManagerState;

            // DoAction runs synchronously, and states may call Next from inside it, so one call
            // can step through several states before it returns.
            if (currentState != null)
                currentState.DoAction();
        }

        /// <summary>
        /// Перевод к следующему состоянию(следующая операция для завершения процесса загрузки).
        /// </summary>
        public void Next()
        {
            if (currentState != null)
                currentState.Next();
        }

        /// <summary>
        /// Пропускает текущее состояние.
        /// </summary>
        public void Skip()
        {
            if (currentState != null)
                currentState.Skip();
        }

        /// <summary>
        /// Отмена(завершение) процесса загрузки.
        /// </summary>
        public void Cancel()
        {
            if (currentState != null)
                currentState.Cancel();
        }

        /// <summary>
        /// Определяет следующий файл для записи данных.
        /// </summary>
        /// <returns> Следующий файл для записи или null, если текущий файл является последним.</returns>
        internal DataFile NextDataFile()
        {
            if (CurrentLoader != null && CurrentDataFile != null)
            {
                // IndexOf gives -1 when the file is not in the list, so index becomes 0 and the
                // check index > 0 returns null instead of starting over at the first file. For
                // example, with 3 files, being on file 1 gives index 2, so file 2 is returned;
                // being on file 2 gives index 3, so null is returned.
                int index = CurrentLoader.DataFileList.IndexOf(CurrentDataFile) + 1;
                if (index < CurrentLoader.DataFileList.Count && index > 0)
                    return CurrentLoader.DataFileList[index];
            }

            return null;
        }

        /// <summary>
        /// Определяет следующий загрузчик.
        /// </summary>
        /// <returns> Следующий загрузчик или null, если текущий загрузчик является последним.</returns>
        internal FileLoader NextFormat()
        {
            if (CurrentLoader != null)
            {
                // Same guard as NextDataFile: a current loader that is not in Loaders gives index
                // 0, which returns null and not the first loader.
                int index = Loaders.IndexOf(CurrentLoader) + 1;
                if (index < Loaders.Count && index > 0)
                    return Loaders[index];
            }

            return null;
        }

        /// <summary>
        /// Производит сброс конролируемых полей к начальным значениям.
        /// </summary>
        private void Reset()
        {
            // These are cleared before the loader list is rebuilt, so nothing from a previous run,
            // neither a loader nor a file, carries over.
            loadedFiles.Clear();
            CurrentDataFile = null;
            CurrentLoader = null;

            // The list is rebuilt from the class manager, because CreateLoadersList trims it down
            // to the loaders that got files in the last run.
            _loadersList.Clear();

            for (int i = 0; i < loadClassManager.ClassCount; i++)
            {
                var fileLoader = loadClassManager.GetInstance(i) as FileLoader;

                if (fileLoader != null)
                    _loadersList.Add(fileLoader);
            }
        }

        #endregion

        #region ------------ work with events ------------

        #region ------------ events declaration ------------

        /// <summary>
        /// Отображение диалогового окна с информацией о том, что процесс определения открываемых
        /// файлов начался.
        /// </summary>
        public event EventHandler FilesFormatsDetectingEvent;

        /// <summary>
        /// Передает диалоговому окну коллекцию загчикиков(сгруппированных) с информацией о последнем шаге загрузки.
        /// </summary>
        public event EventHandler<FormatDetectionEventArgs> FilesFormatsDetectedEvent;

        /// <summary>
        /// Отображение диалогового окна процесса загрузки файлов.
        /// </summary>
        public event EventHandler DataFileLoadingEvent;

        /// <summary>
        /// Процесс закрыт.
        /// </summary>
        public event EventHandler ProcessClosedEvent;

        /// <summary>
        /// Определение в каком кодировке данные содержатся в файле.
        /// </summary>
        public event EventHandler DefineEncodingEvent;

        /// <summary>
        /// Отобразить ошибку, возникшую в процессе инициализации файла в платформу.
        /// </summary>
        public event EventHandler InitDataFileErrorEvent;

        /// <summary>
        /// Требуется установка типа пользовательских данных для загрузки в платформу.
        /// </summary>
        public event EventHandler SelectUserDataEvent;

        /// <summary>
        /// Случилась ошибка во время считывания данных из файла.
        /// </summary>
        public event EventHandler LoadDataErrorEvent;

        /// <summary>
        /// Обработка открытого файла данных загрузчиком.
        /// События порождается перед отправкой файла загрузчику.
        /// </summary>
        public event EventHandler LoadingDataFileEvent;

        /// <summary>
        /// Случилась ошибка при создании файла данных.
        /// </summary>
        public event EventHandler<FileNameEventArgs> CreateDataErrorEvent;

        /// <summary>
        /// Для записи данных не определен формат файла. Возникает если загрузчик указывает, что для записи файла
        /// требуется формат данных и ни один известный формат файла не поддерживается данные или ни одного загрузчика для данного
        /// типа файла.
        /// </summary>
        public event EventHandler<FileNameEventArgs> FormatNotDefinedErrorEvent;

        /// <summary>
        /// Меняет значение ProgressBar'а, который показывает процент загрузки данных.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> DataLoadProgressChanged;

        /// <summary>
        /// Событие передает клиенту список файлов данных, которые для которых выбран тип-загрузчика.
        /// </summary>
        public event EventHandler DataFileListCreatedEvent;

        /// <summary>
        /// Записать данные загруженного файла в платформу.
        /// </summary>
        public event EventHandler DataFileLoadedEvent;

        /// <summary>
        /// Перерыв в загрузке файла.
        /// </summary>
        public event EventHandler DataFileLoadAbortedEvent;

        /// <summary>
        /// Ошибка в процессе записи протокола о загрузке данных из файла в платформу.
        /// </summary>
        public event EventHandler<IOExceptionEventArgs> WriteProtocolErrorEvent;

        /// <summary>
        /// Протокол о загрузке данных из файла в платформу записан.
        /// </summary>
        public event EventHandler<FileNameEventArgs> ProtocolWrittenEvent;

        /// <summary>
        /// Начата инициализация данных.
        /// </summary>
        public event EventHandler DataInitializingEvent;

        /// <summary>
        /// Инициализация данных завершена.
        /// </summary>
        public event EventHandler DataInitializedEvent;
        #endregion

        #region ------------ raise events methods ------------

        /// <summary>
        /// Порождает событие загрузки файла.
        /// </summary>
        internal void RaiseDataFileLoading()
        {
            // A loading notice is sent only when a loader and a file are both set, so handlers can
            // read CurrentLoader and CurrentDataFile without checking for null.
            if (CurrentLoader != null && CurrentDataFile != null)
                SendNotifyMessage(DataFileLoadingEvent);
        }

        /// <summary>
        /// Возникает, когда возникает ошибка во время инициализации данных.
        /// </summary>
        internal void RaiseInitDataFileError()
        {
            SendNotifyMessage(InitDataFileErrorEvent);
        }

        /// <summary>
        /// Возникает, когда требуется установка типа пользовательских данных для загрузки в платформу.
        /// </summary>
        internal void RaiseSelectUserData()
        {
            // This is a request: if nobody subscribes, SendRequestMessage moves on with Next, so
            // the process still advances without a UI.
            SendRequestMessage(SelectUserDataEvent);
        }

        /// <summary>
        /// Возникает, когда возникает ошибка во время считывания данных из файла.
        /// </summary>
        internal void RaiseLoadDataFileError()
        {
            SendNotifyMessage(LoadDataErrorEvent);
        }

        /// <summary>
        /// Возникает, когда возникает ошибка при создании файла данных.
        /// </summary>
        internal void RaiseCreateDataFileError(string fileName)
        {
            SendNotifyMessage(CreateDataErrorEvent, new FileNameEventArgs(fileName));
        }

        /// <summary>
        /// Возникает, когда для файла не определен формат.
        /// </summary>
        internal void RaiseFormatNotDefinedError(string fileName)
        {
            SendNotifyMessage(FormatNotDefinedErrorEvent, new FileNameEventArgs(fileName));
        }

        /// <summary>
        /// Порождает событие окончания загрузки файла данных.
        /// </summary>
        internal void RaiseDataFileLoaded()
        {
            SendNotifyMessage(DataFileLoadedEvent);
        }

        /// <summary>
        /// Порождает событие, означающее, что процесс закрыт.
        /// </summary>
        internal void RaiseProcessClosed()
        {
            SendNotifyMessage(ProcessClosedEvent);
        }

        /// <summary>
        /// Порождает событие, выданное при прерывании загрузки данных загрузчиком.
        /// </summary>
        internal void RaiseDataFileLoadAborted()
        {
            SendNotifyMessage(DataFileLoadAbortedEvent);
        }

        /// <summary>
        /// Возникает, когда список файлов данных создан.
        /// </summary>
        internal void RaiseDataFileListCreated()
        {
            SendNotifyMessage(DataFileListCreatedEvent);
        }

        /// <summary>
        /// Порождает событие изменения прогресса загрузки данных.
        /// </summary>
        /// <param name="e">Параметры прогресса.</param>
        internal void RaiseLoadDataProgressChanged(ProgressChangedEventArgs e)
        {
            SendNotifyMessage(DataLoadProgressChanged, e);
        }

        /// <summary>
        /// Возникает во время загрузки файла.
        /// </summary>
        internal void RaiseLoadingDataFile()
        {
            SendNotifyMessage(LoadingDataFileEvent);
        }

        /// <summary>
        /// Возникает, когда загрузчик начал процесс обнаружения допустимого формата загружаемых файлов.
        /// </summary>
        internal void RaiseFilesFormatsDetecting()
        {
            SendNotifyMessage(FilesFormatsDetectingEvent);
        }

        /// <summary>
        /// Возникает, когда загрузчик закончил процесс обнаружения допустимого формата загружаемых файлов.
        /// </summary>
        internal void RaiseFilesFormatsDetected(IDictionary<string, FormatDetectionLoaders> formatDetectionLoaders)
        {
            // This is a request: a subscriber is expected to confirm the choice of loaders and
            // then call Next. With no subscriber the process moves on at once using the default
            // loaders.
            SendRequestMessage(FilesFormatsDetectedEvent, new FormatDetectionEventArgs(formatDetectionLoaders));
        }

        /// <summary>
        /// Порождает событие начала инициализации данных.
        /// </summary>
        internal void RaiseDataInitializing()
        {
            SendNotifyMessage(DataInitializingEvent);
        }

        /// <summary>
        /// Порождает событие окончания инициализации данных.
        /// </summary>
        internal void RaiseDataInitialized()
        {
            SendNotifyMessage(DataInitializedEvent);
        }

        /// <summary>
        ///Intruce appropriate event, if there was one was handler delegate defined.
        /// </summary>
        internal void RaiseDefineEncoding()
        {
            // This is a request: with no subscriber the process moves on with Next.
            SendRequestMessage(DefineEncodingEvent);
        }

        /// <summary>
        /// Возникает, когда произошла ошибка при записи протокола.
        /// </summary>
        private void RaiseWriteProtocolError(Exception exception)
        {
            SendNotifyMessage(WriteProtocolErrorEvent, new IOExceptionEventArgs(LoadProcessor.ProtocolFileName, exception));
        }

        /// <summary>
        /// Возникает, когда протокол был создан.
        /// </summary>
        private void RaiseWriteProtocol()
        {
            SendNotifyMessage(ProtocolWrittenEvent, new FileNameEventArgs(LoadProcessor.ProtocolFileName));
        }
        #endregion

        #region ------------ send message methods ------------

        /// <summary>
        /// Отправляет уведомления.
        /// </summary>
        /// <param name="notifyEvent">Событие.</param>
        private void SendNotifyMessage(EventHandler notifyEvent)
        {
            if (notifyEvent != null)
                notifyEvent(this, new EventArgs());
        }

        /// <summary>
        /// Отправляет уведомления типизированным обработчиком.
        /// </summary>
        /// <param name="notifyEvent">Событие.</param>
        /// <param name="args">Параметры события.</param>
        private void SendNotifyMessage<T>(EventHandler<T> notifyEvent, T args) where T : EventArgs
        {
            if (notifyEvent != null)
                notifyEvent(this, args);
        }

        /// <summary>
        /// Отправляет запросы типизированным обработчиком.
        /// </summary>
        /// <param name="eventHandler">Событие.</param>
        /// <param name="args">Параметры события.</param>
        private void SendRequestMessage<T>(EventHandler<T> eventHandler, T args) where T : EventArgs
        {
            // A handler that is present takes over moving the process on; if it never calls Next,
            // Skip or Cancel, the process stays in the current state.
            if (eventHandler != null)
                eventHandler(this, args);
            else
                Next();
        }

        /// <summary>
        /// Отправляет запросы.
        /// </summary>
        /// <param name="eventHandler">Событие.</param>
        private void SendRequestMessage(EventHandler eventHandler)
        {
            // Same rule as the typed overload: a missing handler means an automatic Next.
            if (eventHandler != null)
                eventHandler(this, new EventArgs());
            else
                Next();
        }
        #endregion

        #endregion

        #region IDisposable Members

        private bool disposed = false;

        /// <summary>
        /// Освобождает управляемые и неуправляемые ресурсы.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Метод освобождения ресурсов (вызывается из деструктора класса)
        /// </summary>
        /// <param name="disposing">
        /// true, если метод вызван самим разработчиком; 
        /// false, если метод вызван из деструктора.
        /// </param>
        /// <remarks >
        /// Данный метод и конструктор должны содержать параметра, управляющих удалением объекта.
        /// Это позволяет объекту, на который ссылается данный, правильно освободить ресурсы
        /// </remarks>
        private void Dispose(bool disposing)
        {
            // Nothing is released here. The only effect of Dispose is to set the flag.
            if (!disposed)
            {
            }

            disposed = true;
        }

        /// <summary>
        /// Деструктор. Освобождает неуправляемые ресурсы. 
        /// Устанавливается в любой класс, обрабатывающий неуправляемые ресурсы 
        /// (объекты unmanaged кода).
        /// </summary>
        ~LoadProcessor() { Dispose(false); }

        #endregion
    }
}
