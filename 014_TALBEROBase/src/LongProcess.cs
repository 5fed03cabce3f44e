using System;
using System.Linq.Expressions;
using Infralution.Localization.Wpf;

namespace TALBERO.Base
{
    /// <summary>
    /// Возможно, займет много времени
    /// </summary>
    public abstract class LongProcess : NotificationObject
    {
        /// <summary>
        /// максимальное количество шагов
        /// </summary>
        private int max;

        /// <summary>
        /// текущий шаг
        /// </summary>
        private int current;

        /// <summary>
        /// Имя текущего процесса
        /// </summary>
        private string processName;

        /// <summary>
        /// Выполняет обрабатку
        /// </summary>
        /// <returns></returns>
        protected abstract bool DoRun();

        /// <summary>
        /// Предполагаемое количество шагов
        /// </summary>
        /// <returns></returns>
        protected abstract int EstimateMaxStepsCount();

        /// <summary>
        /// Имя текущей операции
        /// </summary>
        private string currentOperation;

        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="processName">имя текущего процесса</param>
        protected LongProcess(string processName)
            : this()
        {
            this.processName = processName;
        }


        protected LongProcess()
        {
        }

        /// <summary>
        /// Максимальное количество шагов.
        /// </summary>
        protected int MaxValue
        {
            get { return max; }
            set
            {
                if (max != value)
                {
                    max = value;
                    // Percent depends on both MaxValue and Current, so a change to either raises
                    // Percent.
                    RaisePropertyChanged<int>(() => Percent);
                }
            }
        }

        /// <summary>
        /// Имя текущего процесса
        /// </summary>
        public string ProcessName
        {
            get { return processName; }
        }

        /// <summary>
        /// Текущий шаг
        /// </summary>
        protected int Current
        {
            get { return current; }
            set
            {
                // Values above MaxValue are ignored. An IncrementStep(count) that would pass
                // MaxValue is dropped entirely, not clamped.
                if (current != value && value <= MaxValue)
                {
                    current = value;
                    RaisePropertyChanged<int>(() => Percent);
                }
            }
        }

        /// <summary>
        /// Добавляет один шаг
        /// </summary>
        protected void IncrementStep()
        {
            Current++;
        }

        protected void IncrementStep(int count)
        {
            Current += count;
        }

        /// <summary>
        /// Процентное значение выполнения
        /// </summary>
        public int Percent
        {
            get
            {
                // A zero maximum would divide by zero, so 0 is reported.
                if (MaxValue == 0) return 0;
                if (Current >= MaxValue) return 100;
                // Integer division truncates: 1 of 3 steps gives 33.
                return Convert.ToInt32((Current * 100) / MaxValue);
            }
        }

        /// <summary>
        /// Текущая операция Process'Ы
        /// </summary>
        public string CurrentOperation
        {
            get { return currentOperation; }
            set
            {
                if (currentOperation != value)
                {
                    currentOperation = value;
                    RaisePropertyChanged<string>(() => CurrentOperation);
                }
            }
        }

        /// <summary>
        /// Возвращает значение, показывающее отменена ли операция
        /// </summary>
        public bool IsCanceled
        {
            get { return cancelled; }
        }

        private bool cancelled;

        /// <summary>
        /// Прерывает операцию
        /// </summary>
        public void Cancel()
        {
            // Only sets a flag, which DoRun has to poll through IsCanceled. The flag is never
            // cleared, so a canceled instance stays canceled.
            cancelled = true;
        }

        /// <summary>
        /// Отчет о процессе
        /// </summary>
        public string Report
        {
            get;
            set;
        }

        /// <summary>
        /// Выполняет операцию
        /// </summary>
        /// <returns>операция выполнена успешно</returns>
        public bool Run()
        {
            // Copies the application's selected UI culture to the thread running Run, so localized
            // resources read during the job use it.
            System.Threading.Thread.CurrentThread.CurrentUICulture = Infralution.Localization.Wpf.CultureManager.UICulture;
            IsRunning = true;
            bool result = false;
            try
            {
                // Reset before the new maximum is applied; the Current setter rejects values above
                // MaxValue.
                Current = 0; // сброс шага
                MaxValue = EstimateMaxStepsCount();
                result = DoRun();
            }
            catch (Exception ex)
            {
                // Any exception, including CancelLongProcessException from RaiseCancelException,
                // is logged and reported as a false result rather than rethrown.
                Logger.WriteException(ex);
                result = false;
            }
            // Reached on every path, since the catch takes all exceptions.
            IsRunning = false;
            return result;
        }

        /// <summary>
        /// Показывает, выполняется ли работа в настоящий момент.
        /// </summary>
        public bool IsRunning
        {
            get;
            private set;
        }

        /// <summary>
        /// После завершения выполняет дополнительную процедуру работы.
        /// </summary>
        public void AfterRun()
        {
            // Skipped after Cancel; IsRunning is true again while DoAfterRun works.
            if (!IsCanceled)
            {
                IsRunning = true;
                DoAfterRun();
                IsRunning = false;
            }
        }

        /// <summary>
        /// Выполняет дополнительную процедуру работы.
        /// </summary>
        protected virtual void DoAfterRun() { }

        /// <summary>
        /// Исключающая ситуацию прервыания выполнения в LongProcess'е.
        /// </summary>
        public static void RaiseCancelException()
        {
            // Lets DoRun unwind on cancellation; Run catches it and returns false.
            throw new CancelLongProcessException();
        }
    }
}
