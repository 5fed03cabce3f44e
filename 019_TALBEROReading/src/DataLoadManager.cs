namespace TALBERO.Reading {
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using TALBERO.Base;

/// <summary>
///   A <see cref="DataLoadManager" /> loads and Imports different formats loaded by <see cref="FileLoader" /> objects.
/// </summary>
public class DataLoadManager : IDisposable {

  /// <summary>
  /// Each path is added after its data file was loaded; Reset clears it at the start of every run.
  /// </summary>
  private readonly IList<string> loadedFiles = new List<string>();

  private IEnumerable<string> filePathSet;

  /// <summary>
  /// Supplies one FileLoader instance per registered class; Reset rebuilds the loader list from it,
  /// so the list is refilled on each run.
  /// </summary>
  private ClassManager fileLoaderClassManager = new ClassManager();

  private DataLoadManagerState currentState;

  private List<FileLoader> formatLoadersList = new List<FileLoader>();

  private static readonly string protocolFileName = Path.Combine(ApplicationExt.SettingsDirectory,
    DataLoadResources.DataLoadProtocolFileName);

  /// <summary>
  ///   Initializes a new instance of the DataLoadManager class.
  /// </summary>
  public DataLoadManager() {
    // Loaders are collected here so that FormatLoaders is filled before the first Run; Reset
    // repeats this same loop.
    fileLoaderClassManager.RegisterClassHierarchy(typeof(FileLoader), false);

    for (int index = 0; index < fileLoaderClassManager.ClassCount; index++) {
      FileLoader fileLoader = fileLoaderClassManager.GetInstance(index) as FileLoader;
      if (fileLoader != null)
        formatLoadersList.Add(fileLoader);
    }
  }

  /// <summary>
  ///   Gets a value indicating whether the method <see cref="Run()" /> or <see cref="RunSync()" /> observing
  ///   the <see cref="IsAsyncRun" />.
  /// </summary>
  /// <value>
  ///   <c>true</c> if [is asynchronous run]; otherwise, <c>false</c>.
  /// </value>
  public bool IsAsyncRun {
    get;
    private set;
  }

  /// <summary>
  ///   Gets or sets the selected file path set of TALBERO Survey text files.
  /// </summary>
  public IEnumerable<string> FilePathSet {
    get { return filePathSet; }
    set { filePathSet = value; }
  }

  /// <summary>
  ///   Gets the format loaders list.
  /// </summary>
  /// <value>
  ///   The format loaders.
  /// </value>
  public IList<FileLoader> FormatLoaders {
    get { return formatLoadersList; }
  }

  /// <summary>
  ///   Gets or sets the current/used <see cref="FileLoader" /> .
  /// </summary>
  public FileLoader CurrentLoader {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets the current data file.
  /// </summary>
  /// <value>
  ///   The current data file.
  /// </value>
  public DataFile CurrentDataFile {
    get;
    internal set;
  }

  public IList<string> LoadedFiles {
    get { return loadedFiles; }
  }

  /// <summary>
  ///   Gets the name of the protocol file.
  /// </summary>
  /// <value>
  ///   The name of the protocol file.
  /// </value>
  public static string ProtocolFileName {
    get { return protocolFileName; }
  }

  /// <summary>
  ///   Runs this instance in async mode.
  /// </summary>
  public void Run() {
    // The flag must be set before Reset and the first state, because states started by ChangeState
    // may read IsAsyncRun straight away.
    IsAsyncRun = true;

    // Reset clears CurrentLoader, so a loader chosen before Run does not narrow format detection
    // to a single loader.
    Reset();

    ChangeState(new DetectFilesFormatState(this));
  }

  /// <summary>
  ///   Runs this instance in sync mode.
  /// </summary>
  public void RunSync() {
    IsAsyncRun = false;

    Reset();

    ChangeState(new DetectFilesFormatState(this));
  }

  /// <summary>
  ///   Writes the protocol to the ApplicationExt::SettingsDirectory;
  /// </summary>
  internal void WriteProtocol() {
    try {
      String directory = Path.GetDirectoryName(ProtocolFileName);

      if (!Directory.Exists(directory))
        Directory.CreateDirectory(directory);

      // The file is overwritten, not appended, so the protocol holds only the log of the latest
      // run.
      using (var writer = new StreamWriter(ProtocolFileName)) {
        foreach (var loader in FormatLoaders)
          loader.Logger.WriteProtocol(writer);
      }

      RaiseWriteProtocol();
    }
    catch (Exception e) {
      // Any failure to create the directory or write the file is reported through the event and
      // never thrown to the caller.
      RaiseWriteProtocolError(e);
    }
  }

  /// <summary>
  /// A null state ends the chain; DoAction runs synchronously, so one state's DoAction can trigger
  /// the next state before this call returns.
  /// </summary>
  internal void ChangeState(DataLoadManagerState dataLoadManagerState) {
    currentState = dataLoadManagerState;

    if (currentState != null)
      currentState.DoAction();
  }

  /// <summary>
  ///   Notifies that the current action is finished and the next action
  ///   can be taken, depending on managers current state.
  /// </summary>
  public void Next() {
    if (currentState != null)
      currentState.Next();
  }

  /// <summary>
  ///   Skips reading requested by the current loader.
  /// </summary>
  public void Skip() {
    if (currentState != null)
      currentState.Skip();
  }

  /// <summary>
  ///   Cancels process.
  /// </summary>
  public void Cancel() {
    if (currentState != null)
      currentState.Cancel();
  }

  internal DataFile NextDataFile() {
    if ((CurrentLoader != null) && (CurrentDataFile != null)) {
      // IndexOf gives -1 when CurrentDataFile is not in the list, so nextIndex becomes 0; the
      // check for greater than zero then returns null rather than restarting at the first file.
      int nextIndex = CurrentLoader.DataFileList.IndexOf(CurrentDataFile) + 1;
      if ((nextIndex < CurrentLoader.DataFileList.Count) && (nextIndex > 0))
        return CurrentLoader.DataFileList[nextIndex];
    }
    return null;
  }

  internal FileLoader NextFormat() {
    if (CurrentLoader != null) {
      // Same rule as NextDataFile: a loader missing from the list yields null, not the first
      // loader.
      int nextIndex = FormatLoaders.IndexOf(CurrentLoader) + 1;
      if ((nextIndex < FormatLoaders.Count) && (nextIndex > 0))
        return FormatLoaders[nextIndex];
    }

    return null;
  }

  /// <summary>
  ///   Occurs when [detecting files formats].
  /// </summary>
  public event EventHandler FilesFormatsDetectingEvent;

  /// <summary>
  ///   Occurs when [detected files formats].
  /// </summary>
  public event EventHandler<FormatDetectionEventArgs> FilesFormatsDetectedEvent;

  /// <summary>
  ///   Occurs when [data file loading].
  /// </summary>
  public event EventHandler DataFileLoadingEvent;

  /// <summary>
  ///   Occurs when a [process closed].
  /// </summary>
  public event EventHandler ProcessClosedEvent;

  /// <summary>
  ///   Occurs when [define encoding].
  /// </summary>
  public event EventHandler DefineEncodingEvent;

  /// <summary>
  ///   Occurs when init data file error.
  /// </summary>
  public event EventHandler InitDataFileErrorEvent;

  /// <summary>
  ///   Occurs when the loader requests which data should be loaded.
  /// </summary>
  public event EventHandler SelectUserDataEvent;

  /// <summary>
  ///   Occurs when load data error.
  /// </summary>
  public event EventHandler LoadDataErrorEvent;

  /// <summary>
  ///   Occurs when loading a data file.
  /// </summary>
  public event EventHandler LoadingDataFileEvent;

  /// <summary>
  ///   Occurs when a data file could not be created.
  /// </summary>
  public event EventHandler<FileNameEventArgs> CreateDataErrorEvent;

  /// <summary>
  ///   Occurs when no format is defined for a file.
  /// </summary>
  public event EventHandler<FileNameEventArgs> FormatNotDefinedErrorEvent;

  /// <summary>
  ///   Occurs when [data load progress changed].
  /// </summary>
  public event EventHandler<ProgressChangedEventArgs> DataLoadProgressChanged;

  /// <summary>
  ///   Occurs when [data file list created].
  /// </summary>
  public event EventHandler DataFileListCreatedEvent;

  /// <summary>
  ///   Occurs when [data file loaded].
  /// </summary>
  public event EventHandler DataFileLoadedEvent;

  /// <summary>
  ///   Occurs when [data file reading aborted by user or error].
  /// </summary>
  public event EventHandler DataFileLoadAbortedEvent;

  /// <summary>
  ///   Occurs when write protocol error.
  /// </summary>
  public event EventHandler<IOExceptionEventArgs> WriteProtocolErrorEvent;

  /// <summary>
  ///   Occurs when [protocol written].
  /// </summary>
  public event EventHandler<FileNameEventArgs> ProtocolWrittenEvent;

  /// <summary>
  ///   Occurs when [importing data].
  /// </summary>
  public event EventHandler DataInitializingEvent;

  /// <summary>
  ///   Occurs when [data imported].
  /// </summary>
  public event EventHandler DataInitializedEvent;

  /// <summary>
  ///   Raises the data file loading.
  /// </summary>
  internal void RaiseDataFileLoading() {
    // No notification is sent until both a loader and a data file have been chosen.
    if ((CurrentLoader != null) && (CurrentDataFile != null))
      SendNotifyMessage(DataFileLoadingEvent);
  }

  /// <summary>
  ///   Raises the init data file error.
  /// </summary>
  internal void RaiseInitDataFileError() {
    SendNotifyMessage(InitDataFileErrorEvent);
  }

  /// <summary>
  ///   Raises the select user data.
  /// </summary>
  internal void RaiseSelectUserData() {
    SendRequestMessage(SelectUserDataEvent);
  }

  /// <summary>
  ///   Raises the load data file error.
  /// </summary>
  internal void RaiseLoadDataFileError() {
    SendNotifyMessage(LoadDataErrorEvent);
  }

  /// <summary>
  ///   Raises the create data file error.
  /// </summary>
  /// <param name="fileName">Name of the file.</param>
  internal void RaiseCreateDataFileError(string fileName) {
    SendNotifyMessage(CreateDataErrorEvent, new FileNameEventArgs(fileName));
  }

  /// <summary>
  ///   Raises the format not defined error.
  /// </summary>
  /// <param name="fileName">Name of the file.</param>
  internal void RaiseFormatNotDefinedError(string fileName) {
    SendNotifyMessage(FormatNotDefinedErrorEvent, new FileNameEventArgs(fileName));
  }

  /// <summary>
  ///   Raises the load data progress changed.
  /// </summary>
  /// <param name="e">The <see cref="System.ComponentModel.ProgressChangedEventArgs" /> instance containing the event data.</param>
  internal void RaiseLoadDataProgressChanged(ProgressChangedEventArgs e) {
    SendNotifyMessage(DataLoadProgressChanged, e);
  }

  /// <summary>
  ///   Raises the load data file loading.
  /// </summary>
  internal void RaiseLoadingDataFile() {
    SendNotifyMessage(LoadingDataFileEvent);
  }

  /// <summary>
  ///   Raises the files formats detecting.
  /// </summary>
  internal void RaiseFilesFormatsDetecting() {
    SendNotifyMessage(FilesFormatsDetectingEvent);
  }

  internal void RaiseFilesFormatsDetected(IDictionary<string, FormatDetectionLoaders> formatDetectionLoaders) {
    SendRequestMessage(FilesFormatsDetectedEvent,
      new FormatDetectionEventArgs(formatDetectionLoaders));
  }

  internal void RaiseDataInitializing() {
    SendNotifyMessage(DataInitializingEvent);
  }

  internal void RaiseDataInitialized() {
    SendNotifyMessage(DataInitializedEvent);
  }

  internal void RaiseDefineEncoding() {
    SendRequestMessage(DefineEncodingEvent);
  }

  private void RaiseWriteProtocolError(Exception exception) {
    SendNotifyMessage(WriteProtocolErrorEvent, new IOExceptionEventArgs(ProtocolFileName, exception));
  }

  private void RaiseWriteProtocol() {
    SendNotifyMessage(ProtocolWrittenEvent, new FileNameEventArgs(ProtocolFileName));
  }

  internal void RaiseDataFileLoaded() {
    SendNotifyMessage(DataFileLoadedEvent);
  }

  internal void RaiseProcessClosed() {
    SendNotifyMessage(ProcessClosedEvent);
  }

  internal void RaiseDataFileLoadAborted() {
    SendNotifyMessage(DataFileLoadAbortedEvent);
  }

  internal void RaiseDataFileListCreated() {
    SendNotifyMessage(DataFileListCreatedEvent);
  }

  /// <summary>
  /// A handler set to null is skipped silently; notify events never advance the state chain.
  /// </summary>
  private void SendNotifyMessage(EventHandler notifyEvent) {
    if (notifyEvent != null)
      notifyEvent(this, new EventArgs());
  }

  private void SendNotifyMessage<T>(EventHandler<T> notifyEvent, T args) where T : EventArgs {
    if (notifyEvent != null)
      notifyEvent(this, args);
  }

  /// <summary>
  ///   Sends a request to the handler, or proceeds with the next state if nobody handles it.
  /// </summary>
  private void SendRequestMessage<T>(EventHandler<T> eventHandler, T args) where T : EventArgs {
    // A request with no subscriber advances the chain at once, so an unattended run continues with
    // the defaults; a subscriber must itself call Next, Skip or Cancel.
    if (eventHandler != null)
      eventHandler(this, args);
    else
      Next();
  }

  private void SendRequestMessage(EventHandler eventHandler) {
    if (eventHandler != null)
      eventHandler(this, new EventArgs());
    else
      Next();
  }

  private void Reset() {
    loadedFiles.Clear();
    CurrentDataFile = null;
    CurrentLoader = null;
    // CreateLoadersList clears and refills this same list with only the selected loaders, so it is
    // rebuilt from every registered class here.
    formatLoadersList.Clear();

    for (int index = 0; index < fileLoaderClassManager.ClassCount; index++) {
      FileLoader fileLoader = fileLoaderClassManager.GetInstance(index) as FileLoader;
      if (fileLoader != null)
        formatLoadersList.Add(fileLoader);
    }
  }

  #region IDisposable Members

  private bool disposed;

  /// <summary>
  ///   Performs application-defined tasks associated with freeing, releasing, or resetting
  ///   unmanaged resources.
  /// </summary>
  public void Dispose() {
    Dispose(true);

    GC.SuppressFinalize(this);
  }

  private void Dispose(bool disposing) {
    // Only the flag is set; no resource is released, and the flag has no effect on Run or any
    // other member.
    disposed = true;
  }

  /// <summary>
  ///   Releases unmanaged resources and performs other cleanup operations before the
  ///   <see cref="DataLoadManager" /> is reclaimed by garbage collection.
  /// </summary>
  ~DataLoadManager() {
    Dispose(false);
  }

  #endregion
}
}
