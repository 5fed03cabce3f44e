using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TALBERO.Base;

namespace TALBERO.WPF.PropertyGrid
{
    /// <summary>
    /// Base for objects shown in the property grid in place of a data instance; it relays the
    /// instance's change notifications and lets subclasses control visibility, read-only state and
    /// attached objects.
    /// </summary>
    public abstract class ObjectPropertyWrapper : NotificationObject, IDisposable
    {
        #region wrappers dictionary

        static private Dictionary<Type, ObjectPropertyWrapperBuilder> wrappersDictionary;
        
        /// <summary>
        /// Builds the type-to-builder map once by creating every ObjectPropertyWrapperBuilder
        /// subclass. Two builders for the same InstanceType make Add throw, and the type
        /// initializer fails.
        /// </summary>
        static ObjectPropertyWrapper()
        {
            ClassManager objectsManager = new ClassManager();
            objectsManager.RegisterClassHierarchy(typeof(ObjectPropertyWrapperBuilder), false);

            wrappersDictionary = new Dictionary<Type, ObjectPropertyWrapperBuilder>();

            for (int i = 0; i < objectsManager.ClassCount; i++)
            {
                ObjectPropertyWrapperBuilder item = objectsManager.GetInstance(i) as ObjectPropertyWrapperBuilder;
                if (item != null)
                    wrappersDictionary.Add(item.InstanceType, item);
            }
        }
       

        /// <summary>
        /// Matches the exact runtime type only; a subclass of a registered type gets null, not its
        /// base type's wrapper.
        /// </summary>
        static public object CreateWrapper(object instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");

            ObjectPropertyWrapperBuilder builder;
            if (wrappersDictionary.TryGetValue(instance.GetType(), out builder))
                return builder.Build(instance);
            else
                return null;
        }

        #endregion

        #region fields

        private object instance;

        #endregion

        #region constructor

        public ObjectPropertyWrapper(object instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");

            this.instance = instance;

            INotifyPropertyChanged notifiableInstance = instance as INotifyPropertyChanged;
            if (notifiableInstance != null)
            {
                // The wrapper now holds a subscription on the instance; Dispose removes it,
                // otherwise the instance keeps the wrapper alive.
                notifiableInstance.PropertyChanged += Instance_OnPropertyChanged;
            }
        }

        #endregion

        #region public properties

        [System.ComponentModel.Browsable( false )]
        public object Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Defaults to the wrapper class's localized name, so each wrapper's NameAttribute sets the
        /// grid header.
        /// </summary>
        public virtual string Header
        {
            get { return GetType().GetLocalizedName(); }
        }

        /// <summary>
        /// На основании анализа свойств объекта отличие провайдер определяет. нужно ли отображать свойства объекта
        /// Этот процесс можно переопределить. По умолчанию отображаются все свойства.
        /// </summary>
        /// <param name="propertyDescriptor"></param>
        /// <returns></returns>
        public virtual bool IsVisibleProperty(PropertyDescriptor propertyDescriptor)
        {
            return true;
        }

        /// <summary>
        /// На основании анализа свойств объекта обертка определяет R/O ли свойства объекта.
        /// Этот процесс можно переопределить, например, сделать доступным ReadOnly/ReadWrite 
        /// свойства родительского объекта, или недоступным ReadY/ReadWrite свойства объекта
        /// на определенных состояниях последнего
        /// </summary>
        /// <param name="propertyDescriptor"></param>
        /// <returns></returns>
        public virtual bool IsReadOnlyProperty(PropertyDescriptor propertyDescriptor)
        {
            return propertyDescriptor.IsReadOnly;
        }

        #endregion

        #region protected methods

        private void Instance_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every instance change is passed to the overridable hook under the same property
            // name.
            OnPropertyChanged(e.PropertyName);
        }

        ///<summary>
        ///<para>
        /// Переопределяемый метод.
        /// 
        /// Здесь происходит работа с экземпляром (Instance).
        /// Например, if (Instance is ISpatialCurve) IsSelected = (instance as ISpatialCurve).IsSelected; и т.д. 
        ///</para></summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
        }

        /// <summary>
        /// Вспомогательный метод, используемый наследниками враппера для
        /// типизированного доступа к своему экземпляру (Instance)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        protected T GetTypedInstance<T>() where T : class
        {
            return Instance as T;
        }

        #region property visible/readOnlu changed

        private void NotifyPropertyVisibleChanged(string propertyName)
        {
            if (PropertyVisibleChanged != null)
                PropertyVisibleChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The name is taken from a lambda such as () =&gt; Units, so renaming a property keeps the
        /// event in step.
        /// </summary>
        protected void NotifyPropertyVisibleChanged<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            NotifyPropertyVisibleChanged(PropertyExpression.ExtractPropertyName(propertyExpression));
        }

        protected void NotifyPropertyReadOnlyChanged<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            if (PropertyReadOnlyChanged != null)
                PropertyReadOnlyChanged(this, new PropertyChangedEventArgs(PropertyExpression.ExtractPropertyName(propertyExpression)));
        }

        internal event EventHandler<PropertyChangedEventArgs> PropertyVisibleChanged;

        internal event EventHandler<PropertyChangedEventArgs> PropertyReadOnlyChanged;

        #endregion

        #region attached objects

        /// <summary>
        /// Привязанные объекты знают свои свойства через свои обертки.
        /// Если у объекта есть свойства, которые можно присоединить к враппперу,
        /// то враппер должен присоединит объект, чтобы грид мог отобразить
        /// и объект, чтобы он отобразил все его свойства, а не только свои,
        /// особенно проявляется, когда в гриде выбирается нескольок объектов
        ///</summary>
        protected void AttachObjectProperties(object attachableObject)
        {
            if (attachableObject == null)
                throw new ArgumentNullException("attachableObject");

            // The same object can be added twice; Remove then takes away only one copy.
            attachableObjects.Add(attachableObject);

            if (ObjectAttached != null)
                ObjectAttached(this, new AttachObjectChangedEventArgs(attachableObject));
        }

        protected void ClearObjectProperties(object clearableObject)
        {
            if (clearableObject == null)
                throw new ArgumentNullException("clearableObject");

            attachableObjects.Remove(clearableObject);

            if (ObjectRemoved != null)
                ObjectRemoved(this, new AttachObjectChangedEventArgs(clearableObject));
        }

        internal event EventHandler<AttachObjectChangedEventArgs> ObjectAttached;

        internal event EventHandler<AttachObjectChangedEventArgs> ObjectRemoved;

        private readonly Collection<object> attachableObjects = new Collection<object>();

        internal IEnumerable<object> AttachableObjects
        {
            get { return attachableObjects; }
        }

        #endregion
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        private bool disposed = false;

        /// <summary>
        /// Unsubscribing happens only on explicit Dispose; from the finalizer only the flag is set,
        /// since the instance may already be collected.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    UnsubscribeInstanceEvents();
                }
            }
            disposed = true;
        }

        ~ObjectPropertyWrapper()
        {
            Dispose(false);
        }

        #region remove event handler

        private void UnsubscribeInstanceEvents()
        {
            INotifyPropertyChanged notifiableInstance = Instance as INotifyPropertyChanged;
            if (notifiableInstance != null)
            {
                notifiableInstance.PropertyChanged -= Instance_OnPropertyChanged;
            }

            // Subclasses remove their own extra subscriptions here; it runs after the base handler
            // is detached.
            OnUnsubscribeInstanceEvents();
        }

        protected virtual void OnUnsubscribeInstanceEvents()
        {
        }

        #endregion
        #endregion
    }
}
