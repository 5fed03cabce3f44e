/*
 * Turns the logical files of an open DLIS reader into WellLog objects, one for each frame not
 * unchecked. For each frame, channels are wrapped in DlisCanal objects and the frame data records
 * are read value by value. The first channel's first value gives the depth, and a monotone copy of
 * that depth is made for the log. Progress goes to the parent as deltas: channel creation covers
 * 10 points and record reading 90 points, scaled by the file's step count. Setting
 * IsProcessCanceled makes the next check throw CancelLongProcessException, which LoadFile catches
 * to stop loading quietly, keeping the logs already added.
 */
using System;
using System.Collections.Generic;
using TALBERO.Reading;
using TALBERO.Files.DLIS.Core;
using TALBERO.Data;
using System.IO;
using TALBERO.Files.DLIS.Core.Input;
using TALBERO.Base.Units;
using TALBERO.Base;

namespace TALBERO.Files.DLIS.Import
{
    /// <summary>
    /// Handlers are attached and IsProcessCanceled is set from outside. LoadFile drives all the
    /// work and disposes the data file when it ends.
    /// </summary>
    class DlisDataLoader
    {
        #region Fields

        /// <summary>
        /// Receives progress as increments through IncrementStatus, never as absolute values.
        /// </summary>
        public DLISFileLoader parent;
        /// <summary>
        /// Total step count from the data file; the divisor in GetProcent.
        /// </summary>
        long _MaxStepCount;
        /// <summary>
        /// Running sum of the lengths of the data records loaded so far.
        /// </summary>
        long _LoadedStepCount;
        /// <summary>
        /// Number of channels in all frames that are not unchecked; the divisor for
        /// channel-creation progress.
        /// </summary>
        int CreateCanalCount;
        int CreatedCanals;

        /// <summary>
        /// Last data progress value sent to the parent, kept so that only the difference is sent
        /// next time.
        /// </summary>
        int CurrentProcent = 0;

        /// <summary>
        /// Last channel-creation progress value sent, on the same 0 to 10 scale.
        /// </summary>
        int CanalProcent = 0;

        /// <summary>
        /// Set for each logical file before its frames load; LoadRecord reads it to get the absent
        /// values.
        /// </summary>
        LogicalFile currentLogicalFile;

        #endregion

        internal static DataFile CreateDataFile(string filePath)
        {
            return new DLISFile(filePath);
        }

        /// <summary>
        /// First counts the channels to create, then loads each checked frame of each logical file
        /// as one WellLog in result. StartLoadLogicalFile is raised once for each logical file, and
        /// the two end events once for each frame.
        /// </summary>
        internal void LoadFile(IList<WellLog> result, DataFile dataFile)
        {
            DLISFile dlisDataFile = dataFile as DLISFile;
            this._MaxStepCount = dlisDataFile.MaxStepCount;

            _LoadedStepCount = 0;

            this.CreateCanalCount = 0;
            this.CreatedCanals = 0;
            try
            {
                #region Subtract count of canals
                // The same rule as the frame loop below: a null IsChecked counts as checked.
                foreach (LogicalFile lf in dlisDataFile.DlisReader.LogicalFiles)
                {
                    foreach (FRAME fr in lf.Frames)
                    {
                        if (fr.IsChecked != null)
                        {
                            if (!fr.IsChecked.Value)
                            {
                                continue;
                            }
                        }
                        this.CreateCanalCount += fr.Chanels.Count;
                    }
                }
                #endregion
                WellLog obs = null;
                foreach (LogicalFile lf in dlisDataFile.DlisReader.LogicalFiles)
                {                    
                    this.currentLogicalFile = lf;
                    if (this.StartLoadLogicalFile != null)
                    {// оповещение о начале подгрузки структуры физического файла
                        this.StartLoadLogicalFile(this, new EventArgs());
                    }
                    foreach (FRAME fr in lf.Frames)
                    {
                        if (fr.IsChecked != null)
                        {
                            if (!fr.IsChecked.Value)
                            {
                                continue;
                            }
                        }

                        obs = null;
                        this.LoadObservation(dlisDataFile.DlisReader, fr, ref obs);
                        // Parameters creating appendige
                        Parameter<object> param;
                        // Every parameter of the logical file is copied onto each log built from
                        // its frames, with the value turned to a string.
                        foreach (DataFileParametersItem dfpi in lf.Parameters.Parameters)
                        {
                            param = new Parameter<object>(dfpi.Name, dfpi.Value.ToString());
                            param.Units = dfpi.Units;
                            param.Description = dfpi.Description;
                            obs.Parameters.Add(param);
                        }
                        if (obs != null)
                        {
                            result.Add(obs);
                        }

                        if (this.LoadSpecificationAndCreateObservationEnded != null)
                        {   // оповещние о создании спецификации кривых и пустой кривой
                            this.LoadSpecificationAndCreateObservationEnded(this, new EventArgs());
                        }

                        if (this.LoadLogicalFileEnded != null)
                        {// оповещение об окончании подгрузки объекта
                            this.LoadLogicalFileEnded(this, new EventArgs());
                        }
                    }
                }           
            }
            catch (CancelLongProcessException)
            {
            }
            finally
            { 
                // Disposes the data file whether loading finished, was cancelled or threw.
                dlisDataFile.Dispose();
            }
        }
        #region Load observations
        /// <summary>
        /// Builds the channel wrappers for the frame, raises NotLoadableCanals when there are none,
        /// then reads the data into observation.
        /// </summary>
        private void LoadObservation(DlisReader dlisReader, FRAME frame, ref WellLog observation)
        {
            IList<DlisCanal> canalSet = this.CreateCanals(frame);
            if (canalSet.Count == 0)
            {
                if (this.NotLoadableCanals != null)
                {// возникли не загружаемые кривые
                    this.NotLoadableCanals(this, new EventArgs());
                }
                observation = null;
            }
            this.LoadDlisCanals(dlisReader, canalSet, frame, ref observation);
        }
        #endregion

        #region Creating canal Sets and Specifications
        /// <summary>
        /// Builds one or more wrappers per frame channel, in frame order. The records are read in
        /// this order and the first wrapper supplies depth, so the order must be kept.
        /// </summary>
        private IList<DlisCanal> CreateCanals(FRAME frame)
        {
            IList<DlisCanal> canalSet = new List<DlisCanal>();

            DlisCanal dc;
            DlisCanal dc1;
            foreach (CHANNL canal in frame.Chanels)
            {
                // A one-dimension channel of size 1 becomes a curve wrapper; any other single
                // dimension becomes a 2D wrapper.
                if (canal.DIMENSION.Count == 1)
                {
                    

                    if (canal.DIMENSION[0] == 1)
                    {
                        dc = new CurveDlisCanal(canal);
                    }
                    else
                    {
                        dc = new Canal2DDlisCanal(canal);
                    }
                    canalSet.Add(dc);
                }
                else
                {
                    // With more than one dimension, an Evolvent channel whose degree axis index is
                    // not 0 stays whole. Any other is split into sub-channels, each wrapped as a
                    // 2D channel.
                    if (canal.CanalKind is Evolvent && canal.GetDegAxisIndex() != 0)
                    {
                        dc1 = new EvolventDlisCanal(canal);
                        canalSet.Add(dc1);
                    }
                    else
                    {
                        IList<CHANNL> channels = canal.SeparateSubChannels();
                        foreach (CHANNL chanel in channels)
                        {
                            dc1 = new Canal2DDlisCanal(chanel);
                            canalSet.Add(dc1);
                            if (this.IsProcessCanceled)
                            {
                                throw new CancelLongProcessException();
                            }
                        }
                    }
                }
                this.CreatedCanals++;
                // This is integer division before the conversion, so with 3 of 12 channels made,
                // 30 / 12 gives 2 points.
                double overallProgress = this.CreatedCanals * 10 / this.CreateCanalCount;
                int procent = Convert.ToInt32(Math.Round(overallProgress));
                this.parent.IncrementStatus(procent - this.CanalProcent);
                this.CanalProcent = procent;
                if (this.IsProcessCanceled)
                {
                    throw new CancelLongProcessException();
                }
            }
            return canalSet;
        }
        #endregion

        #region Load logical Records        

        /// <summary>
        /// Reads one frame data record: positions the reader, then reads or skips each wrapper's
        /// values in set order. Progress then grows by the record length.
        /// </summary>
        private void LoadRecord(LogicalRecord LR, DlisReader dlisReader, IList<DlisCanal> canalSet, IList<Depth> sourceDepths)
        {
            dlisReader.Nextdepth(LR);
            int i=0;
            double[] values;
            foreach (DlisCanal canal in canalSet)
            {
                // Unchecked channels are skipped byte-wise so that later channels still start at
                // the right offset.
                if (canal.FrameCanal.IsChecked.Value)
                {
                    // Absent values are taken from the logical file the frame comes from.
                    values = dlisReader.ReadCanalValue(canal.FrameCanal, canal.ValueCount, this.currentLogicalFile);
                    canalSet[i].AddValues(values);
                    // The first value of the first wrapper becomes the record's depth, in units
                    // looked up from the channel's unit symbol. If that wrapper is unchecked, no
                    // depth is added for the record.
                    if (i==0){sourceDepths.Add(new Depth(values[0], LengthUnits.GetUnitBySymbol(canal.FrameCanal.UNITS)));}
                }
                else
                {
                    dlisReader.MissCanalValue(canal.FrameCanal, canal.ValueCount);
                }
                i++;
                if (this.IsProcessCanceled)
                {
                    throw new CancelLongProcessException();
                }
            }

            this.ChangeProcentStatus(LR.Length);

            if (this.IsProcessCanceled)
            {
                throw new CancelLongProcessException();
            }

            if (this.DataBlockLoaded != null)
            {
                this.DataBlockLoaded(this, new EventArgs());
            }
        }

        /// <summary>
        /// Loads all data records of the frame, then attaches the raw depths to every wrapper and
        /// builds the log. A DECREASING frame is read from its last record to its first.
        /// </summary>
        private void LoadDlisCanals(DlisReader dlisReader, IList<DlisCanal> canalSet, FRAME frame, ref WellLog observation)
        {
            IList<Depth> sourceDepths = new List<Depth>();
            LogicalRecord LR;
            try
            {
                if (frame.DIRECTION == DlisIdentifierResource.DECREASING)
                {
                    for (int i = frame.Data.Count - 1; i >= 0; i--)
                    {
                        LR = frame.Data[i];
                        this.LoadRecord(LR, dlisReader, canalSet, sourceDepths);
                    }
                }
                else
                {
                    foreach (LogicalRecord lr in frame.Data)
                    {
                        dlisReader.Nextdepth(lr);
                        this.LoadRecord(lr, dlisReader, canalSet, sourceDepths);
                    }
                }
            }
            catch (CancelLongProcessException)
            {
                throw new CancelLongProcessException();
            }
            catch (Exception)
            {
                // Any other failure stops reading that frame and raises ErrorLoadDataBlock. The
                // log is still built from the records read so far.
                if (this.ErrorLoadDataBlock != null)
                {//поставляет кривые неравной длины 
                    this.ErrorLoadDataBlock(this, new EventArgs());
                }
            }

            DepthCollection sourceDepthCanal = new DepthCollection(sourceDepths);
            // The raw depths go to the wrappers and to SourceDepthSet, while the corrected copy
            // becomes the log's depth channel.
            DepthCollection depthCanal = this.CreateMonotoneDepthCanal(sourceDepthCanal);
            
            foreach (DlisCanal canal in canalSet)
            {
                for (int i = 0; i < sourceDepthCanal.Count; i++)
	            {
                    canal.AddDepth(sourceDepthCanal[i]);
	            }
            }
            if (this.DepthSetForCanalsCreated != null)
            {// хранения в наблюдении кривых с исходной глубиной и глубиной
                this.DepthSetForCanalsCreated(this, new EventArgs());
            }
            this.CreateObservation(dlisReader.FileName, sourceDepthCanal, depthCanal, canalSet,ref observation);
        }
        #endregion

        #region Observation Creation
        /// <summary>
        /// Maps loaded bytes onto the 90-point data share. For example, 500 of 2000 gives 22.5,
        /// which Math.Round rounds to even, so 22.
        /// </summary>
        private static int GetProcent(double LoadedBytes, double MaxBytes)
        {
            double overallProgress = (LoadedBytes / MaxBytes) * 90;
            int procent = Convert.ToInt32(Math.Round(overallProgress));
            return procent;
        }

        /// <summary>
        /// Sends only the change since the last report, so the parent's running total stays in
        /// step.
        /// </summary>
        private void ChangeProcentStatus(long AddLength)
        {
            this._LoadedStepCount += AddLength;
            int procent = GetProcent(_LoadedStepCount, _MaxStepCount);
            this.parent.IncrementStatus(procent - this.CurrentProcent);
            this.CurrentProcent = procent;
        }

        /// <summary>
        /// Runs automatic correction on the raw depths and reports the result through the
        /// DepthsCorrection event before returning the corrected depths.
        /// </summary>
        private DepthCollection CreateMonotoneDepthCanal(DepthCollection sourceDepthCanal)
        {
            DepthsCorrection correction = new DepthsCorrection(sourceDepthCanal);
            DepthsCorrectionResult result = correction.AutoCorrection();

            if (this.DepthsCorrection != null)
            {// оповещение о корректировании данных
                this.DepthsCorrection(this, new DepthsCorrectionEventArgs(result));
            }

            return correction.ResultDepths;
        }

        /// <summary>
        /// Names the log after the file name without its folder, and adds the channels of every
        /// checked wrapper.
        /// </summary>
        private WellLog CreateObservation(string fileName, DepthCollection sourceDepthCanal, DepthCollection depthCanal, IList<DlisCanal> canalSet, ref WellLog observation)
        {
            observation = new WellLog(Path.GetFileName(fileName));

            // Starts at 1 because the wrapper at index 0 supplies the depths and is not added as a
            // channel.
            for (int i = 1; i < canalSet.Count; i++)
            {
                if (canalSet[i].FrameCanal != null)
                {
                    IList<Channel> canals;

                    if (canalSet[i].FrameCanal.IsChecked.Value)
                    {
                        canals = canalSet[i].CreateCanals();
                        foreach (Channel canal in canals)
                        {
                            if (canal != null)
                            {
                                ObservationValidator.AddCanal(observation, canal);
                            }                           
                        }
                    }         
               }  
            }
            
            observation.DepthCanal = depthCanal;
            observation.SourceDepthSet = sourceDepthCanal;

            if (this.ObservationLoaded != null)
            {
                this.ObservationLoaded(this, new ObservationLoadedEventArgs(observation));
            }

            return observation;
        }
        #endregion

        #region Member functions
        /// <summary>
        /// Возникает после загрузки очередного досстуного для просмотра объекта.
        /// </summary>
        internal event EventHandler StartLoadLogicalFile;

        /// <summary>
        /// Возникает после создания кривых в объекте.
        /// </summary>
        internal event EventHandler LoadSpecificationAndCreateObservationEnded;

        /// <summary>
        /// Возникает после окончания загрузки объекта.
        /// </summary>
        internal event EventHandler LoadLogicalFileEnded;

        /// <summary>
        /// Возникает после окончания загрузки набора.
        /// </summary>
        internal event EventHandler NotLoadableCanals;

        /// <summary>
        /// Возникает после окончания загрузки блока данных.
        /// </summary>
        internal event EventHandler DataBlockLoaded;

        /// <summary>
        /// Возникает когда возникает ошибка в подгружаемых данных.
        /// </summary>
        internal event EventHandler ErrorLoadDataBlock;

        /// <summary>
        /// Возникает в процессе по коррекции глубины.
        /// </summary>
        internal event EventHandler<DepthsCorrectionEventArgs> DepthsCorrection;

        /// <summary>
        /// Возникает после расчета монотонной и исходной глубины.
        /// </summary>
        internal event EventHandler DepthSetForCanalsCreated;

        /// <summary>
        /// Возникает после создания конечного объекта.
        /// </summary>
        internal event EventHandler<ObservationLoadedEventArgs> ObservationLoaded;

        /// <summary>
        /// Checked after each channel and each record, and while splitting channels; when true, the
        /// current load is stopped by throwing CancelLongProcessException.
        /// </summary>
        internal bool IsProcessCanceled { get; set; }

        #endregion
    }

    /// <summary>
    /// Carries the result of the automatic depth correction to DepthsCorrection handlers.
    /// </summary>
    class DepthsCorrectionEventArgs : EventArgs
    {
        internal DepthsCorrectionEventArgs(DepthsCorrectionResult result)
            : base()
        {
            this.Result = result;
        }

        internal DepthsCorrectionResult Result { get; set; }
    }

    /// <summary>
    /// Carries the finished log to ObservationLoaded handlers; the log is set only in the
    /// constructor.
    /// </summary>
    class ObservationLoadedEventArgs : EventArgs
    {
        WellLog observation;

        internal ObservationLoadedEventArgs(WellLog observation)
            : base()
        {
            this.observation = observation;
        }

        internal WellLog Observation { get { return this.observation; } }
    }    
}
