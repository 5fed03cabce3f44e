/*
 * Turns loader and data-file events into entries in one shared DataLoadLog. The constructor
 * subscribes to the loader's events, and AttachDataFile subscribes to a DLIS file's reading
 * events. Each handler writes one localized message as content, a warning or an error. LoadData
 * and LoadDataEnded add separators that frame the messages raised during the load, so they must be
 * called before and after it.
 */
using System;
using TALBERO.Files.DLIS.Export;
using System.Windows;
using System.Globalization;
using TALBERO.Data;

namespace TALBERO.Files.DLIS.Import{
  #region

  /// <summary>
  /// The dlis data load logger.
  /// </summary>
  internal class DlisDataLoadLogger{
    #region Fields

    /// <summary>
    /// Shared sink for every handler, assigned once in the constructor.
    /// </summary>
    private Reading.DataLoadLog Logger;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DlisDataLoadLogger"/> class.
    /// </summary>
    /// <param name="loader">
    /// The loader.
    /// </param>
    /// <param name="logger">
    /// The logger.
    /// </param>
    internal DlisDataLoadLogger(DlisDataLoader loader, Reading.DataLoadLog logger){
      // The log is stored before any subscription, because every handler below writes to it.
      this.Logger = logger ;
      loader.StartLoadLogicalFile += OnStartLoadLogicalFile ;
      loader.LoadSpecificationAndCreateObservationEnded += OnLoadSpecificationAndCreateObservationEnded ;
      loader.LoadLogicalFileEnded += OnLoadLogicalFileEnded ;
      loader.NotLoadableCanals += OnNotLoadableCanals ;
      loader.ErrorLoadDataBlock += OnErrorLoadDataBlock ;
      loader.DepthsCorrection += OnDepthsCorrection ;
      loader.ObservationLoaded += OnObservationLoaded ;
    }

    /// <summary>
    /// Writes two entries: first the observation name with its canal count, then its depth
    /// interval.
    /// </summary>
    private void OnObservationLoaded(object sender, ObservationLoadedEventArgs e) {
      WellLog observation = e.Observation ;
      
      string message = DLISResources.ObservationCreated ;
      message += ": " ;
      message += observation.Name ;
      message += ". " ;
      message += DLISResources.CanalCount ;
      message += ": " ;
      message += observation.CanalsCount.ToString(CultureInfo.CurrentCulture) ;
      this.Logger.AddContent(message) ;
      message = DLISResources.DepthInterval ;
      message += " " ;
      // The interval uses the first and last stored depths, not the minimum and maximum, so a
      // canal holding 1500 … 1000 prints "1500 - 1000". DepthCanal must be non-empty, otherwise
      // Count-1 is -1.
      message = message + observation.DepthCanal[0] + " - " + observation.DepthCanal[observation.DepthCanal.Count-1];
      this.Logger.AddContent(message );
    }

    /// <summary>
    /// A Correction result is logged as a warning and Fill as an error. Any other result writes
    /// nothing.
    /// </summary>
    private void OnDepthsCorrection(object sender, DepthsCorrectionEventArgs e) {
      if(e.Result == Reading.DepthsCorrectionResult.Correction){
        Logger.AddWarning(DLISResources.DepthsCorrection) ;
      }

      if(e.Result == Reading.DepthsCorrectionResult.Fill){
        Logger.AddError(DLISResources.DepthsCorrectionFilling) ;
      }
    }

    private void OnErrorLoadDataBlock(object sender, EventArgs e) {
      Logger.AddError(DLISResources.ErrorLoadDataBlock) ;
    }

    private void OnNotLoadableCanals(object sender, EventArgs e) {
      Logger.AddWarning(DLISResources.NotLoadableCanals) ;
    }

    private void OnLoadLogicalFileEnded(object sender, EventArgs e) {
      Logger.AddContent(DLISResources.LoadLogicalFileEnded) ;
    }

    private void OnLoadSpecificationAndCreateObservationEnded(object sender, EventArgs e) {
      Logger.AddContent(DLISResources.LoadSpecificationAndCreateObservationEnded) ;
    }

    /// <summary>
    /// The ellipsis marks a step in progress; OnLoadLogicalFileEnded writes the matching end
    /// message.
    /// </summary>
    private void OnStartLoadLogicalFile(object sender, EventArgs e) {
      string message = (DLISResources.StartLoadLogicalFile) ;
      message += "..." ;
      Logger.AddContent(message) ;
    }

    #endregion

    #region Methods

    /// <summary>
    /// The load data.
    /// </summary>
    internal void LoadData() {
      // Writes the message and then a separator, so event messages that follow sit below it.
      // LoadDataEnded writes the separator first and then its message, closing the block.
      string message = DLISResources.LoadData ;
      message += "..." ;
      this.Logger.AddContent(message) ;
      this.Logger.AddSeparator() ;
    }

    /// <summary>
    /// The load data ended.
    /// </summary>
    internal void LoadDataEnded() {
      this.Logger.AddSeparator() ;
      this.Logger.AddContent(DLISResources.LoadDataEnded) ;
    }

    /// <summary>
    /// dataFile must be a DLISFile. For any other type the as-cast gives null and the first
    /// subscription throws NullReferenceException.
    /// </summary>
    internal void AttachDataFile(Reading.DataFile dataFile) {
      DLISFile file = dataFile as DLISFile ;
      file.ReadLogicalRecordsEnded += OnReadLogicalRecordsEnded ;
      file.ReadLogicalRecords += OnReadLogicalRecords ;
      file.FileCanNotOpenForRead += OnFileCanNotOpenForRead ;
      file.FileNotExist += OnFileNotExist ;
    }

    private void OnFileNotExist(object sender, EventArgs e) {
      Logger.AddError(DLISResources.FileNotExist) ;
    }

    private void OnFileCanNotOpenForRead(object sender, EventArgs e) {
      Logger.AddError(DLISResources.FileCanNotOpenForRead);
    }

    /// <summary>
    /// The ellipsis marks reading in progress; OnReadLogicalRecordsEnded writes the end message.
    /// </summary>
    private void OnReadLogicalRecords(object sender, EventArgs e) {
      string message = DLISResources.ReadLogicalRecords ;
      message += "..." ;
      this.Logger.AddContent(message) ;
    }

    private void OnReadLogicalRecordsEnded(object sender, EventArgs e) {
      this.Logger.AddContent(DLISResources.ReadLogicalRecordsEnded) ;
    }
    #endregion

    private void OnNotDataForLoad(object sender, EventArgs e) {
      Logger.AddWarning(DLISResources.NotDataForLoad);
    }

  }

  #endregion

}
