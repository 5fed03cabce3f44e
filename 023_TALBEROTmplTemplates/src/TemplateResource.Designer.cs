namespace TALBERO.Tmpl.Templates {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс автоматически создан при помощи системы Resources.VSMSTAS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class TemplateResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TemplateResource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TALBERO.Tmpl.Templates.TemplateResource", typeof(TemplateResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для обращений к ресурсам этого класса.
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
        ///   Ищет локализованную строку, подобную Добавить.
        /// </summary>
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Доп. параметры.
        /// </summary>
        public static string AdditionalParameters {
            get {
                return ResourceManager.GetString("AdditionalParameters", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Применить.
        /// </summary>
        public static string Apply {
            get {
                return ResourceManager.GetString("Apply", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Канал.
        /// </summary>
        public static string Canal {
            get {
                return ResourceManager.GetString("Canal", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Параметры каналов.
        /// </summary>
        public static string Canal2DParameters {
            get {
                return ResourceManager.GetString("Canal2DParameters", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Канал &apos;{0}&apos; уже существует, его тип {1}.
        /// </summary>
        public static string CanalMnemonicsExists {
            get {
                return ResourceManager.GetString("CanalMnemonicsExists", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Копировать.
        /// </summary>
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Удалить.
        /// </summary>
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Описание.
        /// </summary>
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Имя шаблона не должно быть пустым..
        /// </summary>
        public static string EmptyName {
            get {
                return ResourceManager.GetString("EmptyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Экспорт в файл....
        /// </summary>
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Шаблоны не были сохранены..
        /// </summary>
        public static string ExportTemplateError {
            get {
                return ResourceManager.GetString("ExportTemplateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Файл...
        /// </summary>
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Не удалось загрузить шаблоны, т.к. файл с шаблонами не существует..
        /// </summary>
        public static string LoadTemplatesNotExist {
            get {
                return ResourceManager.GetString("LoadTemplatesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Мнемоника.
        /// </summary>
        public static string Mnemonic {
            get {
                return ResourceManager.GetString("Mnemonic", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Новый.
        /// </summary>
        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Нет формата.
        /// </summary>
        public static string NoFormat {
            get {
                return ResourceManager.GetString("NoFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Параметр.
        /// </summary>
        public static string ParameterName {
            get {
                return ResourceManager.GetString("ParameterName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Параметры.
        /// </summary>
        public static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Переименовать.
        /// </summary>
        public static string Rename {
            get {
                return ResourceManager.GetString("Rename", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Сохранить.
        /// </summary>
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Выберите шаблон для применения к текущим параметрам замера..
        /// </summary>
        public static string SelectTemplate {
            get {
                return ResourceManager.GetString("SelectTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Выберите шаблоны для перезаписи в файл..
        /// </summary>
        public static string SelectTemplatesForExport {
            get {
                return ResourceManager.GetString("SelectTemplatesForExport", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Выберите шаблоны, сохраненные ранее в файл, которые необходимо загрузить..
        /// </summary>
        public static string SelectTemplatesForLoad {
            get {
                return ResourceManager.GetString("SelectTemplatesForLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Тип.
        /// </summary>
        public static string SetParametersType {
            get {
                return ResourceManager.GetString("SetParametersType", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Таблица.
        /// </summary>
        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Шаблон {0} уже существует..
        /// </summary>
        public static string TemplateExists {
            get {
                return ResourceManager.GetString("TemplateExists", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Шаблоны.
        /// </summary>
        public static string Templates {
            get {
                return ResourceManager.GetString("Templates", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Шаблоны должны быть размещены в папке с описанием приборов.
        /// </summary>
        public static string TemplatesButton {
            get {
                return ResourceManager.GetString("TemplatesButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Шаблоны параметров (*.wldp)|*.wldp|Все файлы (*.*)|*.*.
        /// </summary>
        public static string TemplatesFileFilter {
            get {
                return ResourceManager.GetString("TemplatesFileFilter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Список шаблонов (Ins - новый, Ctrl-Ins - копировать, щелчок правой кнопкой мыши для вызова меню).
        /// </summary>
        public static string TemplatesList {
            get {
                return ResourceManager.GetString("TemplatesList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Templates.wldp.
        /// </summary>
        public static string TemplatesXmlFileName {
            get {
                return ResourceManager.GetString("TemplatesXmlFileName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Тип.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ищет локализованную строку, похожую на Ед. изм..
        /// </summary>
        public static string Units {
            get {
                return ResourceManager.GetString("Units", resourceCulture);
            }
        }
    }
}
