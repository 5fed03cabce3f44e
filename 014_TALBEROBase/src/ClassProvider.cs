namespace TALBERO.Base
{
    /// <summary>
    /// Статичекое инициализация позволяет также реализовать статический конструктор, 
    /// чтобы инициализировать статические поля данных.
    /// </summary>
    /// <typeparam name="T">класс базового типа</typeparam>
    public static class ClassStaticProvider<T> where T : class
    {
        private static ClassManager themanager;

        /// <summary>
        /// Получить класс, отображающий данные о классах.
        /// </summary>
        /// <returns>Класс, отображающий данные о классах.</returns>
        public static ClassManager Manager
        {
            get { return themanager; }
        }

        /// <summary>
        /// Runs once per closed type T, so each base type gets its own manager, built on first use
        /// of the class. addAbstract is passed as false.
        /// </summary>
        static ClassStaticProvider()
        {
            CreateManager(false);
        }

        private static void CreateManager(bool addAbstract)
        {
            themanager = new ClassManager();
            themanager.RegisterClassHierarchy(typeof(T), addAbstract);
        }
    }

    /// <summary>
    /// динамическая инициализация - сеть инициализируется всякий раз при попытке доступа.
    /// </summary>
    /// <typeparam name="T">класс базового типа</typeparam>
    public static class ClassDynamicProvider<T> where T : class
    {
        private static ClassManager themanager;

        /// <summary>
        /// Получить класс, отображающий данные о классах.
        /// </summary>
        /// <returns>Класс, отображающий данные о классах.</returns>
        public static ClassManager Manager
        {
            get { return themanager; }
        }

        static ClassDynamicProvider()
        {
            CreateManager(false);
        }

        private static void CreateManager(bool addAbstract)
        {
            // Differs from ClassStaticProvider only in creating a DynamicClassManager. This
            // manager is also built once per T, in the static constructor.
            themanager = new DynamicClassManager();
            themanager.RegisterClassHierarchy(typeof(T), addAbstract);
        }
    }
}
