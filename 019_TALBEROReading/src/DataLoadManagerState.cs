namespace TALBERO.Reading {
/// <summary>
///   A <see cref="DataLoadManager" /> state in a state chain.
/// </summary>
public abstract class DataLoadManagerState {

  /// <summary>
  ///   Initializes a new instance of the <see cref="DataLoadManagerState" /> class.
  /// </summary>
  /// <param name="manager">The manager using this state.</param>
  internal DataLoadManagerState(DataLoadManager manager) {
    Manager = manager;
  }

  /// <summary>
  ///   Gets the manager of this state.
  /// </summary>
  protected DataLoadManager Manager { get; private set; }

  /// <summary>
  ///   Proceeds with the next state.
  /// </summary>
  internal void Next() {
    Manager.ChangeState(NextState());
  }

  /// <summary>
  ///   Skips the current data file.
  /// </summary>
  protected internal virtual void Skip() {
    // The abort is reported before moving on, so listeners see it ahead of the next file's events.
    Manager.RaiseDataFileLoadAborted();

    Manager.ChangeState(NextDataFile());
  }

  /// <summary>
  ///   Decides what is the next <see cref="DataLoadManagerState" />, depending on
  ///   manager state.
  /// </summary>
  /// <returns></returns>
  protected DataLoadManagerState NextDataFile() {
    // Order: next file of the current loader, then the next loader, and finally adding the data to
    // the project.
    var nextDataFile = Manager.NextDataFile();

    if (nextDataFile != null)
      return new DataFileLoadState(Manager, nextDataFile);

    var fileLoader = Manager.NextFormat();

    if (fileLoader != null)
      return new FormatLoadingState(Manager, fileLoader);

    return new AddDataToProjectState(Manager);
  }

  /// <summary>
  ///   Cancels the process.
  /// </summary>
  protected internal virtual void Cancel() {
    // The state is cleared first so that later Next, Skip or Cancel calls on the manager do
    // nothing.
    Manager.ChangeState(null);

    Manager.Dispose();
  }

  /// <summary>
  ///   Proceedes with the execution based on current instance <see cref="DataLoadManagerState" />.
  /// </summary>
  internal abstract void DoAction();

  /// <summary>
  ///   Decides the next <see cref="DataLoadManagerState" />, depending on manager state.
  /// </summary>
  /// <returns></returns>
  protected abstract DataLoadManagerState NextState();
}
}
