/*
 * Base class for an export job that holds the settings the wizard pages fill in. These settings
 * are the channels to write, the depth step and interval, the target file name, and the well logs
 * and parameters chosen for export. Subclasses supply the channel filter through Predicate and do
 * the actual writing in DoExport. DoRun wraps that work so a cancelled export removes its partly
 * written file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TALBERO.Base;
using TALBERO.Base.Algorithms;
using TALBERO.Data;
using TALBERO.Writing.ParametersExport;
using System.IO;
using System.Linq.Expressions;

namespace TALBERO.Writing
{
    public abstract class ExportProcess : NotificationProcess
    {
        private ReadOnlyCollection<Channel> canals
            = new ReadOnlyCollection<Channel>(new List<Channel>());

        /// <summary>
        /// The default step of 0.1 matches the default in ObservationNameAndInterval.
        /// </summary>
        private Depth step = new Depth(0.1);
        private DepthInterval depthInterval = DepthInterval.Empty;

        /// <summary>
        /// These lists are exposed as live, mutable lists, and pages add to them directly.
        /// </summary>
        private IList<WellLog> exportedObservations = new List<WellLog>();
        private IList<ExportParameter> exportedParameters
            = new List<ExportParameter>();

        protected ExportProcess(string processName) : base(processName)
        {
        }

        protected internal abstract Func<Channel, bool> Predicate { get; }
        public abstract string Filter { get; }

        public virtual bool CanVariableStep
        {
            get { return true; }
        }

        public virtual bool CanSeparateDepths
        {
            get { return true; }
        }

        public bool StepByData { get; set; }

        public bool UseSeparateIntervals { get; set; }

        public IEnumerable<ObservationNameAndInterval>
            ObservationNameAndIntervalList { get; set; }

        public string FileName { get; set; }

        public ReadOnlyCollection<Channel> Canals
        {
            get { return canals; }
        }

        public Depth Step
        {
            get
            {
                return step;
            }
            set
            {
                if (step != value)
                {
                    step = value;
                }
            }
        }

        public DepthInterval DepthInterval
        {
            get
            {
                return depthInterval;
            }

            set
            {
                if (value != depthInterval)
                {
                    depthInterval = value;
                }
            }
        }

        public IList<WellLog> ExportedObservations
        {
            get
            {
                return exportedObservations;
            }
        }

        public IList<ExportParameter> ExportedParameters
        {
            get
            {
                return exportedParameters;
            }
        }

        public void SetCanals(IList<Channel> newCanals)
        {
            // Change notification is raised only when the contents differ according to
            // ContentEqual, so setting an equal list is a no-op.
            if (!newCanals.ContentEqual(canals))
            {
                // ReadOnlyCollection wraps the given list instead of copying it.
                canals = new ReadOnlyCollection<Channel>(newCanals);

                RaisePropertyChanged(() => Canals);
            }
        }

        public bool CanRun()
        {
            // The export is runnable when at least one loaded well log has at least one channel
            // that passes the subclass Predicate.
            return GlobalData.Instance.WellLogs.
                Any(observation => observation.CanalSet.Any(Predicate));
        }

        protected override bool DoRun()
        {
            Validate();

            try
            {
                DoExport();
            }
            catch (CancelLongProcessException)
            {
                File.Delete(FileName);
            }
            catch (Exception)
            {
                throw;
            }

            return true;
        }

        protected abstract void DoExport();

        private void Validate()
        {
        }

        /// <summary>
        /// Fewer than two channels count as matching. Otherwise every channel's DepthSet is
        /// compared against the first one's with SequenceContentEqual, and the first mismatch
        /// returns false.
        /// </summary>
        private bool IsTheSameDepths()
        {
            if (Canals.Count < 2)
            {
                return true;
            }

            var firstArray = Canals.First().DepthSet;
            for (var i = 1; i < Canals.Count; ++i)
            {
                if (!firstArray.SequenceContentEqual(Canals[i].DepthSet))
                {
                    return false;
                }
            }

            return true;
        }
    }   
}
