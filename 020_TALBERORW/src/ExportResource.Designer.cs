namespace TALBERO.RW {
    /// <summary>
    ///    Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ExportResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ExportResource() {
        }
        
        /// <summary>
        ///    Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TALBERO.RW.ExportResource", typeof(ExportResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///    Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///    обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Согласно.
        /// </summary>
        public static string According {
            get {
                return ResourceManager.GetString("According", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Запись файла невозможна!.
        /// </summary>
        public static string CanNotWriteFile {
            get {
                return ResourceManager.GetString("CanNotWriteFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Очевидно, что Вы забыли выбрать каналы, которые будут экспортированны.
        /// </summary>
        public static string ChannelsNotSelected {
            get {
                return ResourceManager.GetString("ChannelsNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Формат экспорта данных.
        /// </summary>
        public static string DataExportFormat {
            get {
                return ResourceManager.GetString("DataExportFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Экспорт данных.
        /// </summary>
        public static string DataExportProcess {
            get {
                return ResourceManager.GetString("DataExportProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Сохранение данных.
        /// </summary>
        public static string DataSaving {
            get {
                return ResourceManager.GetString("DataSaving", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Интервал исследования.
        /// </summary>
        public static string DepthInterval {
            get {
                return ResourceManager.GetString("DepthInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Шаг по глубине.
        /// </summary>
        public static string DepthStep {
            get {
                return ResourceManager.GetString("DepthStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Необоходимо задать шаг более 0.
        /// </summary>
        public static string DepthStepMustBeMoreZero {
            get {
                return ResourceManager.GetString("DepthStepMustBeMoreZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Экспорт данных успешно завершен.
        /// </summary>
        public static string ExportCompleted {
            get {
                return ResourceManager.GetString("ExportCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Интервал экспорта.
        /// </summary>
        public static string ExportInterval {
            get {
                return ResourceManager.GetString("ExportInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Ошибка при экспорте данных.
        /// </summary>
        public static string ExportProcessError {
            get {
                return ResourceManager.GetString("ExportProcessError", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Интервал исследования.
        /// </summary>
        public static string GeneralDepthInterval {
            get {
                return ResourceManager.GetString("GeneralDepthInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Неправильный интервал исследования.
        /// </summary>
        public static string IncorrectDepthInterval {
            get {
                return ResourceManager.GetString("IncorrectDepthInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на м.
        /// </summary>
        public static string IntervalM {
            get {
                return ResourceManager.GetString("IntervalM", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Неправильный шаг.
        /// </summary>
        public static string InvalidStep {
            get {
                return ResourceManager.GetString("InvalidStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Выберите данные для экспорта.
        /// </summary>
        public static string SelectExportData {
            get {
                return ResourceManager.GetString("SelectExportData", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Раздельный интервал.
        /// </summary>
        public static string SeparateInterval {
            get {
                return ResourceManager.GetString("SeparateInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Шаг.
        /// </summary>
        public static string Step {
            get {
                return ResourceManager.GetString("Step", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на cм.
        /// </summary>
        public static string StepCM {
            get {
                return ResourceManager.GetString("StepCM", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Wellog.
        /// </summary>
        public static string WellLog {
            get {
                return ResourceManager.GetString("WellLog", resourceCulture);
            }
        }
    }
}
