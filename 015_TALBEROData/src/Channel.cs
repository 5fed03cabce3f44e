using System;
using System.Collections.Generic;
using TALBERO.Base;
using TALBERO.WPF.Validators;
using TALBERO.WPF.PropertyGrid;


namespace TALBERO.Data
{    
    /// <summary>
    /// Базовый канал
    /// </summary>
    [Serializable]
    public class Channel : 
        NotificationObject, 
        IName,
        INotifyDisposed,
        IDisposable
    {
        #region fields & initialization

        /// <summary>
        /// Kept protected internal so that subclasses and this assembly can set it directly without
        /// raising a change notification.
        /// </summary>
        protected internal CanalKind type;
        private bool disposed = false;
        /// <summary>
        /// Handlers are not serialized, so a deserialized channel starts with no Disposed
        /// subscribers.
        /// </summary>
        [NonSerialized]
        private EventHandler disposed_;           
        private string name = "";
        private DepthCollection depthSet = null;
        private bool correctionImplemented = false;

        private Depth measurementPoint = new Depth(0);
        private string units = "";
        private string description = "";

        private ChannelValues values = null;
        #endregion

        #region Constructor
        public Channel() { }
        protected Channel(string name, DepthCollection depthSet, ChannelValues values)
        {
            this.depthSet = depthSet;
            this.name = name;
            this.values = values;
            // The values are fixed in size once they are attached to the channel. A null values
            // argument throws here.
            values.IsFixedSize = true;            
        }  
        #endregion
        
        #region Property

        public string Units
        {
            get
            {
                return units;
            }

            set
            {
                if (value != units)
                {
                    if (value != null)
                        units = value;
                    else
                        units = "";

                    // A null value is stored as an empty string, so the getter never returns null.
                    RaisePropertyChanged(() => this.Units);
                }
            }
        }
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                if (value != null)
                    description = value;
                else
                    description = "";
            }
        }
        /// <summary>
        /// Имя канала вместе с интервалом глубин
        /// </summary>
        public string NameExtended
        {
            get
            {
                // DepthSet must be set and non-empty, or this throws.
                return Name + " {" + DepthInterval.ToString() + "}";
            }
        }

        public int DepthCount
        {
            get
            {
                return DepthSet.Count;
            }
        }
        public DepthInterval DepthInterval
        {
            get
            {
                return DepthSet.Interval;
            }
        }
        /// <summary>Шаг множества глубин</summary>
        public Depth Step 
        { 
            get
            {
                return DepthSet.Step; 
            }
        }

        /// <summary>
        /// Updates a type of the canal
        /// </summary>
        /// <param name="value">A type of channel</param>
        protected internal virtual void SetCanalKind(CanalKind value)
        {
            // Compares by reference, so assigning an equal but distinct kind object still raises
            // the change notification.
            if (!Object.ReferenceEquals(type, value))
            {
                type = value;
                RaisePropertyChanged(() => this.Kind);
            }
        }
        /// <summary>
        /// Gets/Sets the type of the canal
        /// </summary>
        public virtual CanalKind Kind
        {
            get
            {
                return type;
            }
            set
            {
                SetCanalKind(value);
            }
        }

        public DepthCollection DepthSet
        {
            set 
            {
                // Uses the DepthCollection != operator, which compares element by element, so a
                // new set with the same depths is ignored.
                if (depthSet != value)
                {
                    depthSet = value;
                    RaisePropertyChanged(() => this.DepthSet);
                    // DepthInterval is derived from DepthSet, so it is notified as well.
                    RaisePropertyChanged(() => this.DepthInterval);
                }
            }
            get
            {
                return depthSet;
            }
        }
        /// <summary>
        /// The length caclulates as number of points in the <code>Canal<code>,
        /// not physical length in meters.
        /// </summary>
        public long Size
        {
            get
            {
                if (values == null)
                    return 0;
                return values.Size;
            }
        }

        protected ChannelValues Values
        {
            get
            {
                return values;
            }
        }

        /// <summary>
        /// Относительное смещение точки измерений.
        /// Координаты должны использоваться вычисленные с учетом этого смещения, 
        /// т.е. после применения метода ImplementCorrection.
        /// Абcолютная координата точки измерения будет: глубина_точки_измерения + mp.
        /// </summary>
        public Depth MeasurementPoint 
        { 
            get 
            {
                return measurementPoint;
            }
            set
            {
                measurementPoint = value;
            }
        }

        /// <summary>
        /// Производилась ли процедура смещения координат с учетом MeasurementPoint.
        /// </summary>
        public bool CorrectionImplemented
        {
            get
            {
                 return correctionImplemented;
            }
        }
        #endregion

        #region Public method
        /// <summary>
        /// Проверяет каналы аргументы вызова на предмет соответствия типам 
        /// this и argumetns. Типы должны быть одинаковыми.
        /// </summary>
        /// <param name="canal"></param>
        /// <returns>Возвращает <code>true</code>, если <code>argumetns</code> соответствует
        /// типам <code>this</code>, иначе - <code>false</code></returns>
        public virtual bool IsMatch(Channel canal)
        {
            // A null canal throws here.
            if (this.GetType() != canal.GetType())
                return false;
            // Two kinds match when both are null or when Equals holds between them.
            if (Kind != null)
            {
                if (canal.Kind == null || !Kind.Equals(canal.Kind))
                    return false;
            }
            else if (canal.Kind != null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// смещает все координаты в таблице на MeasurementPoint
        /// </summary>
        public void DoCorrection()
        {
            ImplementCorrection(true);
        }
        /// <summary>
        /// смещает все координаты в таблице на -MeasurementPoint
        /// </summary>
        public void UndoCorrection()
        {
            ImplementCorrection(false);
        }
        /// <summary>
        /// Поиск ближайшего верхнего индекса глубины, для которого строка точная глубина DepthSetPosition<=>=точная глубина выбранного индекса
        /// </summary>
        /// <param name="depth">Значение глубины</param>
        /// <returns>Индекс полученной точки в DepthSet</returns>
        public int FindBottomDepthIndex(Depth depth)
        {
            return DepthSet.FindBottomDepthIndex(depth);
        }
        /// <summary>
        /// Поиск ближайшего нижнего индекса глубины, для которого строка точная глубина DepthSetPosition<=>=точная глубина выбранного индекса
        /// </summary>
        /// <param name="depth"></param>
        /// <returns></returns>
        public int FindTopDepthIndex(Depth depth)
        {
            return DepthSet.FindTopDepthIndex(depth);
        }
        /// <summary>
        /// Поиск ближайшего индекса глубины для заданного значения глубины
        /// </summary>
        /// <param name="depth"></param>
        /// <returns></returns>
        public int FindNearestDepthIndex(Depth depth)
        {
            return DepthSet.FindNearestDepthIndex(depth);
        }
        /// <summary>
        /// Минимум по значениям канала
        /// </summary>
        /// <returns>Минимальное значение в элементах канала</returns>
        public double ComputeMinimumValue()
        {
            return Values.ComputeMinimum();
        }
        /// <summary>
        /// Максимум по значениям канала
        /// </summary>
        /// <returns>Максимальное значение в элементах канала</returns>
        public double ComputeMaximumValue()
        {
            return Values.ComputeMaximum();
        }

        public virtual void CopyAttributes(Channel destination)
        {
            // Copies only the description and units; name, depths and values are left as they are.
            destination.Description = this.Description;
            destination.Units = this.Units;
        }
        #endregion

        public override string ToString()
        {
            return Name;
        }
        #region IName implementation

        public string Name
        {
            get
            {
                return name;
            }
            internal set
            {
                if (name != value)
                {
                    name = value;
                    RaisePropertyChanged(() => this.Name);
                }
            }
        }
        #endregion

        #region IDisposable implementation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    {
                        // Subscribers are notified before the references are cleared, so they can
                        // still read the channel's depths and values.
                        if (disposed_ != null)
                            disposed_(this, new EventArgs());
                        depthSet = null;
                        values = null;
                    }
                }
            }
            // Set on the finalizer path too, so a later explicit Dispose does nothing.
            disposed = true;
        }
        ~Channel()
        {
            Dispose(false);
        }
        public event EventHandler Disposed
        {
            add
            {
                EventHandler localDisposed;
                EventHandler prevDisposed;
                localDisposed = disposed_;
                // Lock-free subscribe: the combined delegate is retried until no other thread has
                // swapped the field in the meantime.
                do
                {
                    prevDisposed = localDisposed;
                    EventHandler newValue = (EventHandler)Delegate.Combine(localDisposed, value);
                    localDisposed = System.Threading.Interlocked.CompareExchange(ref disposed_, newValue, prevDisposed);
                } while (localDisposed != prevDisposed);
            }
            remove
            {
                EventHandler localDisposed;
                EventHandler prevDisposed;
                localDisposed = disposed_;
                do
                {
                    prevDisposed = localDisposed;
                    EventHandler newValue = (EventHandler)Delegate.Remove(localDisposed, value);
                    localDisposed = System.Threading.Interlocked.CompareExchange(ref disposed_, newValue, prevDisposed);
                } while (localDisposed != prevDisposed);
            }
        }
        #endregion

        #region private
        /// <summary>
        /// Each call shifts the current depths from scratch. Calling DoCorrection twice shifts by
        /// 2*MeasurementPoint, while the flag only records the last direction.
        /// </summary>
        private void ImplementCorrection(bool forward)
        {
            correctionImplemented = forward;
            var newDepthset = new List<Depth>();
            Depth delta;
            if (forward)
                delta = measurementPoint;
            else
                delta = -measurementPoint;
            for (int i = 0; i < DepthSet.Count; i++)
            {
                Depth val = depthSet[i] + delta;
                newDepthset.Add(val);
            }
            // Goes through the DepthSet setter, so interval change notifications are raised. An
            // empty set makes the DepthCollection constructor throw.
            DepthSet = new DepthCollection(newDepthset);
            RaisePropertyChanged(() => this.CorrectionImplemented);
        }
        #endregion
    }
}
