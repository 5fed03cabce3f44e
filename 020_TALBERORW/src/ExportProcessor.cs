using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

using TALBERO.Base;
using TALBERO.Base.Algorithms;
using TALBERO.Data;

namespace TALBERO.RW
{
    /// <summary>
    /// Параметры экспорта отдельного каротажа.
    /// </summary>
    public class LogExportOptions
    {
        public LogExportOptions()
        {
            // Empty options: no log, an empty interval and a step of 0.1.
            Log = null;
            Name = string.Empty;
            Interval = DepthInterval.Empty;
            Step = new Depth(0.1);
        }

        public LogExportOptions(WellLog log)
        {
            Log = log;
            Name = log.Name;
            Interval = log.DepthInterval;
            // Options start from the log's own name, depth range and channel step.
            Step = log.DepthChannel.Step;
        }

        /// <summary>
        /// Gets экспортируемый каротаж.
        /// </summary>
        public WellLog Log { get; private set; }

        /// <summary>
        /// Gets or sets имя каротажа.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets интервал глубин.
        /// </summary>
        public DepthInterval Interval { get; set; }

        /// <summary>
        /// Gets or sets шаг глубин.
        /// </summary>
        public Depth Step { get; set; }
    }

    /// <summary>
    /// Base for exporters. Subclasses supply the channel predicate, the file dialog filter and the
    /// actual writing in DoExport.
    /// </summary>
    public abstract class ExportProcessor : NotificationProcess
    {
        /// <summary>
        /// Предикат, определяющий каротажи, которые могут быть экспортированы.
        /// </summary>
        protected internal abstract Func<Channel, bool> Predicate { get; }

        /// <summary>
        /// Gets фильтр для диалога записи в файл.
        /// </summary>
        public abstract string Filter { get; }

        /// <summary>
        /// Спискок каналов для вывода.
        /// </summary>
        private ReadOnlyCollection<Channel> _channels = new ReadOnlyCollection<Channel>(new List<Channel>());

        private Depth step = new Depth(0.1);

        private DepthInterval depthInterval = DepthInterval.Empty;

        private IList<WellLog> _exportedLogs = new List<WellLog>();

        /// <summary>
        /// Выводимые каротажи
        /// </summary>
        private IList<ExportParameter> exportedParameters = new List<ExportParameter>();

        protected ExportProcessor(string processName)
            : base(processName)
        {
        }

        /// <summary>
        /// Gets a value indicating переменный ли шаг.
        /// </summary>
        public virtual bool CanVariableStep
        {
            get { return true; }
        }

        public virtual bool CanSeparateDepths
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets a value indicating шаг по данным.
        /// </summary>
        public bool StepByData { get; set; }

        public bool UseSeparateIntervals
        {
            get;
            set;
        }

        public System.Collections.Generic.IEnumerable<LogExportOptions> LogOptions
        {
            get;
            set;
        }

        public string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets каналы для вывода.
        /// </summary>
        public ReadOnlyCollection<Channel> Channels
        {
            get
            {
                return _channels;
            }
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

        /// <summary>
        /// Gets каротажи файла.
        /// </summary>
        public IList<WellLog> ExportedLogs
        {
            get
            {
                return _exportedLogs;
            }
        }

        /// <summary>
        /// Gets выводимые каротажи
        /// </summary>
        public IList<ExportParameter> ExportedParameters
        {
            get { return exportedParameters; }
        }

        /// <summary>
        /// Задает список каналов для вывода.
        /// </summary>
        /// <param name="newChannels">Новый список.</param>
        public void SetChannels(IList<Channel> newChannels)
        {
            // Channels and their order are compared, so PropertyChanged is raised only when the
            // content really changes.
            if (!Arrays.ContentEqual(newChannels, _channels))
            {
                // The caller's list is wrapped, not copied, so later changes to it show through
                // Channels.
                _channels = new ReadOnlyCollection<Channel>(newChannels);

                RaisePropertyChanged(() => Channels);
            }
        }

        public bool CanRun()
        {
            // Export is possible only when some log in the shared store has a channel that matches
            // Predicate.
            return WLDATA.Instance.WellLogs.Any(wellLog => wellLog.Channels.Any(Predicate));
        }

        /// <summary>
        /// Исполняет выгрузку.
        /// </summary>
        /// <returns>Признак выполнения.</returns>
        protected override bool DoRun()
        {
            Validate();
            try
            {
                DoExport();
            }
            catch (CancelLongProcessException)
            {
                // A cancelled export deletes FileName so no partial file is left; DoRun still
                // returns true.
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
        /// Все каналы имеют одинаковый набор глубин.
        /// </summary>
        /// <returns>Возвращает значение указывающее на результат проверки.</returns>
        private bool SameDepths()
        {
            // Zero or one channel trivially share their depths.
            if (Channels.Count < 2)
            {
                return true;
            }

            DepthCollection firsDepth = Channels.First().DepthSet;

            for (int i = 1; i < Channels.Count; i++)
            {
                if (!Arrays.SequenceContentEqual(firsDepth, Channels[i].DepthSet))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
