using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using TALBERO.Base;

namespace TALBERO.Data {
    /// <summary>
    /// Исследование скважины
    /// </summary>
    [Serializable]
    public class WellLog : NotificationObject, IName, INotifyDisposed
    {
        /// <summary>
        /// Создаёт исследование скважины
        /// </summary>
        public WellLog()
        {
            // The channel collection owns its channels and disposes them when they are removed, so
            // clearing it in Dispose releases every channel.
            canals.DisposeItems = true;
        }

        /// <summary>
        /// Создаёт именованное исследование скважины
        /// </summary>
        /// <param name="name">Имя исследования</param>
        public WellLog(string name) : this()
        {
            // The name is set through the field, so no PropertyChanged is raised during
            // construction.
            this.name = name;
        }

        #region IDispose

        /// <summary>
        /// Работа со свободной памятью
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // The finalizer has nothing left to do once Dispose has run.
            GC.SuppressFinalize(this);
        }

        private bool disposed;

        /// <summary>
        /// Событие уничтожения объекта
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Disposed;

        /// <summary>
        /// Работа со свободной памятью
        /// </summary>
        /// <param name="disposing">Освобождение управляемых ресурсов</param>
        private void Dispose(bool disposing)
        {
            // Repeated calls are ignored, so Disposed is raised at most once.
            if(!disposed)
            {
                // Only an explicit Dispose touches other objects; the finalizer path must not,
                // because they may already be finalized.
                if(disposing)
                {
                    // Освобождение управляемых ресурсов

                    if(Disposed != null)
                    {
                        // Subscribers are notified before parameters and channels are cleared, so
                        // handlers can still read the survey's contents.
                        Disposed(this, new EventArgs());
                    }

                    if(parameters != null)
                    {
                        parameters.Clear();
                    }

                    if(canals != null)
                    {
                        // Clearing the collection disposes each channel, since DisposeItems is set
                        // in the constructor.
                        canals.Clear();
                    }
                }
            }

            // This is also set on the finalizer path, so a later Dispose does nothing.
            disposed = true;
        }

        /// <summary>
        /// Деструктор сборщика мусора
        /// </summary>
        ~WellLog()
        {
            Dispose(false);
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает или задает название исследования
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if(name != value)
                {
                    name = value;

                    RaisePropertyChanged(() => Name);
                }
            }
        }

        /// <summary>
        /// Коллекция параметров исследования
        /// </summary>
        public ParameterList<object> Parameters
        {
            get
            {
                // The list is created on first read, so the getter never returns null, while the
                // field can stay null until then.
                if(parameters == null)
                {
                    parameters = new ParameterList<object>();
                }

                return parameters;
            }
            set
            {
                // A null assigned here is replaced by a new empty list on the next read.
                parameters = value;
            }
        }

        /// <summary>
        /// Возвращает количество каналов
        /// </summary>
        public int CanalsCount
        {
            get
            {
                return canals.Count;
            }
        }

        /// <summary>
        /// Возвращает или задает канал магнитных меток
        /// </summary>
        public Curve MagneticMarksCanal
        {
            get
            {
                return magneticMarksCanal;
            }
            set
            {
                // Assigning the same channel again keeps the existing mark indexes and raises no
                // events.
                if(magneticMarksCanal != value)
                {
                    magneticMarksCanal = value;

                    // Mark indexes point into the old channel's depth set, so they are cleared
                    // before listeners learn of the new channel.
                    ClearMarksIndexes();

                    if(MagneticMarksCanalChanged != null)
                    {
                        MagneticMarksCanalChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Событие изменения канала магнитных меток
        /// </summary>
        public event EventHandler MagneticMarksCanalChanged;

        /// <summary>
        /// Возвращает список индексов значений магнитных меток
        /// </summary>
        public ReadOnlySortedCollection<int> MarksIndexes
        {
            get
            {
                // Each read wraps the live list, so the result follows later edits but cannot
                // modify them.
                return new ReadOnlySortedCollection<int>(marksIndexes);
            }
        }

        /// <summary>
        /// Событие изменения индексов меток
        /// </summary>
        public event EventHandler MarksIndexesChanged;

        /// <summary>
        /// Возвращает или задает канал измерения скорости
        /// </summary>
        public Curve SpeedLoggingCanal
        {
            get
            {
                return speedLoggingCanal;
            }
            set
            {
                if(speedLoggingCanal != value)
                {
                    speedLoggingCanal = value;

                    if(SpeedLoggingCanalChanged != null)
                    {
                        SpeedLoggingCanalChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Событие изменения канала измерения скорости
        /// </summary>
        public event EventHandler SpeedLoggingCanalChanged;

        /// <summary>
        /// Возвращает или задает канал глубин
        /// </summary>
        public DepthCollection DepthCanal
        {
            get
            {
                return depthCanal;
            }
            set
            {
                if(depthCanal != value)
                {
                    depthCanal = value;

                    if(DepthCanalChanged != null)
                    {
                        DepthCanalChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Возвращает интервал глубин
        /// </summary>
        public DepthInterval DepthInterval
        {
            get
            {
                // With no depth set the interval is DepthInterval.Empty rather than null.
                if(DepthCanal != null)
                {
                    return DepthCanal.Interval;
                }

                return DepthInterval.Empty;
            }
        }

        /// <summary>
        /// Событие изменения канала глубин
        /// </summary>
        public event EventHandler DepthCanalChanged;

        /// <summary>
        /// Возвращает или задает источник глубин
        /// </summary>
        public DepthCollection SourceDepthSet
        {
            get
            {
                return sourceDepthSet;
            }
            set
            {
                if(sourceDepthSet != value)
                {
                    sourceDepthSet = value;

                    if(SourceDepthSetChanged != null)
                    {
                        SourceDepthSetChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Событие изменения источника глубин
        /// </summary>
        public event EventHandler SourceDepthSetChanged;

        /// <summary>
        /// Возвращает дискретизацию глубин
        /// </summary>
        public Depth Step
        {
            get
            {
                if(DepthCanal != null)
                {
                    return DepthCanal.Step;
                }

                // With no depth set, Depth.IncorrectDepth is returned instead of null, so callers
                // must check for it.
                return Depth.IncorrectDepth;
            }
        }

        /// <summary>
        /// Возвращает все каналы исследования
        /// </summary>
        public UniqueNameCollection<Channel> CanalSet
        {
            get
            {
                return canals;
            }
        }

        #endregion

        #region Другие методы

        /// <summary>
        /// Возвращает все одномерные каналы исследования
        /// </summary>
        /// <returns>Список одномерных каналов</returns>
        public IList<Curve> GetCurveSet()
        {
            return canals.OfType<Curve>().ToList();
        }

        /// <summary>
        /// Возвращает все двумерные каналы исследования
        /// </summary>
        /// <returns>Список двумерных каналов</returns>
        public IList<Channel2D> GetCanal2DSet()
        {
            return canals.OfType<Channel2D>().ToList();
        }

        /// <summary>
        /// Очищает список индексов значений магнитных меток
        /// </summary>
        private void ClearMarksIndexes()
        {
            // An empty list stays unchanged and raises no event.
            if(marksIndexes.Count != 0)
            {
                marksIndexes.Clear();

                RaiseMarksIndexesChanged();
            }
        }

        /// <summary>
        /// Заменяет список индексов значений магнитных меток
        /// </summary>
        /// <param name="sourceMarksIndexes">Список индексов значений магнитных меток</param>
        /// <exception cref="System.ArgumentNullException">
        /// sourceMarksIndexes - список индексов не должен равняться null.
        /// </exception>
        public void SetMarksIndexes(ICollection<int> sourceMarksIndexes)
        {
            // The list is replaced, not merged; the sorted collection keeps the new indexes in
            // order.
            marksIndexes.Clear();
            marksIndexes.AddRange(sourceMarksIndexes);

            // The event is raised even when the new list equals the old one.
            RaiseMarksIndexesChanged();
        }

        /// <summary>
        /// Вызывает событие MarksIndexesChanged
        /// </summary>
        private void RaiseMarksIndexesChanged()
        {
            if(MarksIndexesChanged != null)
            {
                MarksIndexesChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Возвращает коллекцию глубин, соответствующих значениям магнитных меток
        /// </summary>
        /// <returns>Коллекция глубин магнитных меток</returns>
        public DepthCollection GetMarksDepths()
        {
            // With no marks, an empty collection is returned and the marks channel is never read,
            // so it may be null in that case.
            if(MarksIndexes.Count == 0)
            {
                return new DepthCollection();
            }

            // Each index must be valid in MagneticMarksCanal.DepthSet; the marks channel must be
            // set whenever indexes exist.
            return new DepthCollection(
                marksIndexes.Select(index => MagneticMarksCanal.DepthSet[index]).
                ToList());
        }

        /// <summary>
        /// Добавляет канал в коллекцию
        /// </summary>
        /// <param name="canal">Добавляемый канал</param>
        /// <exception cref="System.ArgumentNullException">
        /// Добавляемый канал не должен быть пустым ссылкой.
        /// </exception>
        internal void AddCanal(Channel canal)
        {
            canals.Add(canal);

            // Only the first channel added supplies the survey depth set, and only if none is set
            // yet. Later channels never replace it.
            if(CanalsCount == 1 && depthCanal == null &&
                canal.DepthSet != null)
            {
                DepthCanal = canal.DepthSet;
            }
        }

        /// <summary>
        /// Обновляет внутренние подписки
        /// </summary>
        internal void UpdateInternalSubscriptions()
        {
            if(canals != null)
            {
                // Subscriptions are rebuilt over existing items, for example after the object
                // graph has been restored without its event wiring.
                canals.SubscribeAllItems();
            }

            if(parameters != null)
            {
                parameters.SubscribeAllItems();
            }
        }

        #endregion

        #region ToString()

        /// <summary>
        /// Возвращает строковое представление исследования
        /// </summary>
        /// <returns>Сведения об объекте</returns>
        public override string ToString()
        {
            // An empty name gives an empty string, because the field starts as "".
            return Name;
        }

        #endregion
        
        #region Private поля

        /// <summary>
        /// Множество каналов, составляющих исследование
        /// </summary>
        private UniqueNameCollection<Channel> canals =
            new UniqueNameCollection<Channel>();

        /// <summary>
        /// Канал магнитных меток
        /// </summary>
        private Curve magneticMarksCanal;

        /// <summary>
        /// Список индексов магнитных меток
        /// </summary>
        private SortedCollection<int> marksIndexes =
            new SortedCollection<int>();

        /// <summary>
        /// Канал измерения скорости
        /// </summary>
        private Curve speedLoggingCanal;

        /// <summary>
        /// Множество глубин исследования
        /// </summary>
        private DepthCollection depthCanal;

        /// <summary>
        /// Источник (набор) глубин исследования, 
        /// из которого интерполировался канал глубин
        /// </summary>
        private DepthCollection sourceDepthSet;

        /// <summary>
        /// Коллекция обрабатывающих параметров сигнала
        /// </summary>
        private ParameterList<object> parameters;

        /// <summary>
        /// Название наблюдения
        /// </summary>
        private string name = "";

        #endregion
    }
}
