/*
 * Turns events raised while an LIS file is read and its data loaded into lines of a DataLoadLog,
 * at content, warning or error level. The constructor subscribes to the loader's events and
 * AttachDataFile to the file's reading events. Each LRSpecification the file creates is then
 * hooked when its LogicalRecordCreated event fires. LoadData and LoadDataEnded are called directly
 * and frame the whole load between two separators. Messages join LISResources texts, often with
 * the sender's ToString and a value read back from the sender, so they show the sender's state at
 * the moment the event is raised.
 */
namespace TALBERO.Files.LIS.Import {
    using System;
    using System.Globalization;
    using TALBERO.Data;
    using TALBERO.Reading;
    /// <summary>
    /// Keeps no state besides the log. The publishers' event lists hold references to its handlers,
    /// so it stays alive as long as the loader, file and specifications it is attached to.
    /// </summary>
    internal class LisDataLoadLogger {
        /// <summary>
        /// Subscribes to nine loader events and never unsubscribes, so every later event from this
        /// loader reaches the log.
        /// </summary>
        internal LisDataLoadLogger(LisDataLoader loader, DataLoadLog logger) {
            this.Logger = logger;
            loader.StartLoadLogicalFile += this.OnStartLoadLogicalFile;
            loader.LoadSpecificationAndCreateObservation += this.OnLoadSpecificationAndCreateObservation;
            loader.ObservationWithoutDepthCanal += this.OnObservationWithoutDepthCanal;
            loader.LoadSpecificationAndCreateObservationEnded += this.OnLoadSpecificationAndCreateObservationEnded;
            loader.LoadLogicalFileEnded += this.OnLoadLogicalFileEnded;
            loader.NotLoadableCanals += this.OnNotLoadableCanals;
            loader.ErrorLoadDataBlock += this.OnErrorLoadDataBlock;
            loader.DepthsCorrection += this.OnDepthsCorrection;
            loader.ObservationLoaded += this.OnObservationLoaded;
        }

        /// <summary>
        /// Writes two content lines: the observation name with its canal count, then the depth
        /// interval.
        /// </summary>
        private void OnObservationLoaded(object sender, ObservationLoadedEventArgs e) {
            WellLog observation = e.Observation;
            string s = LISResources.ObservationCreated;
            s += ": ";
            s += observation.Name;
            s += ". ";
            s += LISResources.CanalCount;
            s += ": ";
            s += observation.CanalsCount.ToString(CultureInfo.CurrentCulture);
            this.Logger.AddContent(s);
            s = LISResources.DepthInterval;
            s += " ";
            // The interval comes from the first and last entries of DepthCanal, so it expects at
            // least one entry. For depths 100 to 2500 the line reads the DepthInterval text, a
            // space, then "100 - 2500" as the values' ToString formats them.
            s = s + observation.DepthCanal[0] + " - " + observation.DepthCanal[observation.DepthCanal.Count - 1];
            this.Logger.AddContent(s);
        }

        private void OnDepthsCorrection(object sender, DepthsCorrectionEventArgs e) {
            // Correct is logged as a warning and Fill as an error. Any other result writes
            // nothing.
            if (e.Result == DepthsCorrectionResult.Correct) {
                this.Logger.AddWarning(LISResources.DepthsCorrection);
            }

            if (e.Result == DepthsCorrectionResult.Fill) {
                this.Logger.AddError(LISResources.DepthsCorrectionFilling);
            }
        }

        private void OnErrorLoadDataBlock(object sender, System.EventArgs e) {
            this.Logger.AddError(LISResources.ErrorLoadDataBlock);
        }

        private void OnNotLoadableCanals(object sender, System.EventArgs e) {
            this.Logger.AddWarning(LISResources.NotLoadableCanals);
        }

        private void OnLoadLogicalFileEnded(object sender, System.EventArgs e) {
            this.Logger.AddContent(LISResources.LoadLogicalFileEnded);
        }

        private void OnLoadSpecificationAndCreateObservationEnded(object sender, System.EventArgs e) {
            this.Logger.AddContent(LISResources.LoadSpecificationAndCreateObservationEnded);
        }

        private void OnObservationWithoutDepthCanal(object sender, System.EventArgs e) {
            this.Logger.AddWarning(LISResources.CanNotLoadObservationWithoutDepthCanal);
        }

        private void OnLoadSpecificationAndCreateObservation(object sender, System.EventArgs e) {
            string s = LISResources.LoadSpecificationAndCreateObservation;
            s += "...";
            this.Logger.AddContent(s);
        }

        private void OnStartLoadLogicalFile(object sender, System.EventArgs e) {
            string s = LISResources.StartLoadLogicalFile;
            s += "...";
            this.Logger.AddContent(s);
        }

        internal DataLoadLog Logger { get; private set; }

        /// <summary>
        /// Called before loading starts. The separator after the heading sets the per-file messages
        /// apart from it.
        /// </summary>
        internal void LoadData() {
            string s = LISResources.LoadData;
            s += "...";
            this.Logger.AddContent(s);
            this.Logger.AddSeparator();
        }

        /// <summary>
        /// Mirrors LoadData: a separator first, so the closing line stands outside the per-file
        /// messages.
        /// </summary>
        internal void LoadDataEnded() {
            this.Logger.AddSeparator();
            this.Logger.AddContent(LISResources.LoadDataEnded);
        }

        /// <summary>
        /// Expects an LISFile. It must be attached before that file's Init runs, because Init
        /// raises these events while it reads.
        /// </summary>
        internal void AttachDataFile(DataFile dataFile) {
            LISFile lisFile = dataFile as LISFile;
            lisFile.NotDataForLoad += this.OnNotDataForLoad;
            lisFile.ReadLogicalRecordsEnded += this.OnReadLogicalRecordsEnded;
            lisFile.TifBlockExist += this.OnTifBlockExist;
            lisFile.ReadLogicalRecords += this.OnReadLogicalRecords;
            lisFile.FileCanNotOpenForRead += this.OnFileCanNotOpenForRead;
            lisFile.FileNotExist += this.OnFileNotExist;
            lisFile.ErrorReadLogicalRecord += this.OnErrorReadLogicalRecord;
            lisFile.ErrorInTifBlock += this.OnErrorInTifBlock;
            lisFile.ErrorInPHRHeader += this.OnErrorInPHRHeader;
            lisFile.ErrorParseLogicalRecord += this.OnErrorParseLogicalRecord;
            lisFile.LogicalRecordCreated += this.OnLogicalRecordCreated;
        }

        /// <summary>
        /// Only LRSpecification records are hooked. LISFile raises LogicalRecordCreated right after
        /// a record is created and before it is loaded and parsed, so the specification's depth and
        /// frame-step events raised later are caught.
        /// </summary>
        private void OnLogicalRecordCreated(object sender, LogicalRecordEventArgs e) {
            var lrSpec = e.LogicalRecord as LRSpecification;
            if (lrSpec != null) {
                lrSpec.NotDepthCanal += this.OnNotDepthCanal;
                lrSpec.UndefineDepthCanalUnits += this.OnUndefineDepthCanalUnits;
                lrSpec.NotDepthPresentationCode += this.OnNotDepthPresentationCode;
                lrSpec.UndefineDepthUnit += this.OnUndefineDepthUnit;
                lrSpec.DepthUnitWillChanged += this.OnDepthUnitWillChanged;
                lrSpec.IncorrectStepBetweenFrame += this.OnIncorrectStepBetweenFrame;
                lrSpec.UndefineStepBetweenFrameUnit += this.OnUndefineStepBetweenFrameUnit;
                lrSpec.StepBetweenFrameUnitWillChanged += this.OnStepBetweenFrameUnitWillChanged;
            }
        }

        /// <summary>
        /// Message form is sender text, space, resource text, ": ", then the StepBetweenFrameUnit
        /// read from the sender when the event fires.
        /// </summary>
        private void OnStepBetweenFrameUnitWillChanged(object sender, System.EventArgs e) {
            string s = sender.ToString();
            s += " ";
            s += LISResources.StepBetweenFrameUnitWillChanged;
            s += ": ";
            s = s + (sender as LRSpecification).StepBetweenFrameUnit;
            this.Logger.AddWarning(s);
        }

        private void OnUndefineStepBetweenFrameUnit(object sender, System.EventArgs e) {
            string s = sender.ToString();
            s += " ";
            s += LISResources.UndefineStepBetweenFrameUnit;
            s += ": ";
            s = s + (sender as LRSpecification).StepBetweenFrameUnit;
            this.Logger.AddError(s);
        }

        private void OnIncorrectStepBetweenFrame(object sender, System.EventArgs e) {
            string s = sender.ToString();
            s += " ";
            s += LISResources.IncorrectStepBetweenFrame;
            s += ": ";
            // StepBetweenFrame is formatted with the current culture, so the decimal separator
            // follows the user's settings.
            s += Convert.ToString((sender as LRSpecification).StepBetweenFrame, CultureInfo.CurrentCulture);
            this.Logger.AddError(s);
        }

        private void OnDepthUnitWillChanged(object sender, System.EventArgs e) {
            string s = sender.ToString();
            s += " ";
            s += LISResources.DepthUnitWillChanged;
            s += ": ";
            // DepthUnitString is read from the sender after the event, so the log shows the unit
            // as the specification holds it at that moment.
            s += (sender as LRSpecification).DepthUnitString;
            this.Logger.AddWarning(s);
        }

        private void OnUndefineDepthUnit(object sender, System.EventArgs e) {
            string s = sender.ToString();
            s += " ";
            s += LISResources.UndefineDepthUnit;
            s += ": ";
            s += (sender as LRSpecification).DepthUnitString;
            this.Logger.AddError(s);
        }

        private void OnNotDepthPresentationCode(object sender, System.EventArgs e) {
            string s = sender.ToString();
            s += " ";
            s += LISResources.NotDepthPresentationCode;
            this.Logger.AddError(s);
        }

        /// <summary>
        /// The unrecognised units come from the event arguments. The error is followed by a
        /// DepthUnitsSetToCentimeter content line.
        /// </summary>
        private void OnUndefineDepthCanalUnits(object sender, UnitsEventArgs e) {
            string s = LISResources.UndefineDepthCanalUnits;
            s += ": ";
            s += e.Units;
            this.Logger.AddError(s);
            this.Logger.AddContent(LISResources.DepthUnitsSetToCentimeter);
        }

        private void OnNotDepthCanal(object sender, System.EventArgs e) {
            this.Logger.AddError(LISResources.NotDepthCanal);
        }

        /// <summary>
        /// A record that fails Parse reuses the ErrorReadLogicalRecord text and appends the
        /// record's ToString. There is no ReadFileCanceled prefix, because the read loop goes on
        /// after a parse failure.
        /// </summary>
        private void OnErrorParseLogicalRecord(object sender, LogicalRecordEventArgs e) {
            string s = LISResources.ErrorReadLogicalRecord;
            s += " ";
            s += e.LogicalRecord.ToString();
            this.Logger.AddError(s);
        }

        /// <summary>
        /// This handler and the next two answer exceptions that stop LoadLogicalRecords, hence the
        /// ReadFileCanceled prefix on each.
        /// </summary>
        private void OnErrorInPHRHeader(object sender, System.EventArgs e) {
            string s = LISResources.ReadFileCanceled;
            s += " ";
            s += LISResources.ErrorInPHRHeader;
            this.Logger.AddError(s);
        }

        private void OnErrorInTifBlock(object sender, System.EventArgs e) {
            string s = LISResources.ReadFileCanceled;
            s += " ";
            s += LISResources.ErrorInTifBlock;
            this.Logger.AddError(s);
        }

        private void OnErrorReadLogicalRecord(object sender, System.EventArgs e) {
            string s = LISResources.ReadFileCanceled;
            s += " ";
            s += LISResources.ErrorReadLogicalRecord;
            this.Logger.AddError(s);
        }

        private void OnFileNotExist(object sender, System.EventArgs e) {
            this.Logger.AddError(LISResources.FileNotExist);
        }

        private void OnFileCanNotOpenForRead(object sender, System.EventArgs e) {
            this.Logger.AddError(LISResources.FileCanNotOpenForRead);
        }

        private void OnReadLogicalRecords(object sender, System.EventArgs e) {
            string s = LISResources.ReadLogicalRecords;
            s += "...";
            this.Logger.AddContent(s);
        }

        private void OnTifBlockExist(object sender, System.EventArgs e) {
            this.Logger.AddContent(LISResources.TifBlockExist);
        }

        private void OnReadLogicalRecordsEnded(object sender, System.EventArgs e) {
            this.Logger.AddContent(LISResources.ReadLogicalRecordsEnded);
        }

        /// <summary>
        /// Raised when Init ends with no logical file left, so it is logged as a warning, not an
        /// error.
        /// </summary>
        private void OnNotDataForLoad(object sender, System.EventArgs e) {
            this.Logger.AddWarning(LISResources.NotDataForLoad);
        }
    }
}
