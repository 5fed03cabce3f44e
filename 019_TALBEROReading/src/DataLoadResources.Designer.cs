namespace TALBERO.Reading {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DataLoadResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DataLoadResources() {
        }
        
        /// <summary>
        ///   Возвращает закэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TALBERO.Reading.DataLoadResources", typeof(DataLoadResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на Неоднозначное обнаружение формата файла.
        /// </summary>
        public static string Ambiguous {
            get {
                return ResourceManager.GetString("Ambiguous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на По умолчанию.
        /// </summary>
        public static string ByDefault {
            get {
                return ResourceManager.GetString("ByDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название колонки.
        /// </summary>
        public static string Canal {
            get {
                return ResourceManager.GetString("Canal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отмена.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно загрузить данные..
        /// </summary>
        public static string CanNotLoadData {
            get {
                return ResourceManager.GetString("CanNotLoadData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть.
        /// </summary>
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Комментарий.
        /// </summary>
        public static string Comment {
            get {
                return ResourceManager.GetString("Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось загрузить файл с данными..
        /// </summary>
        public static string DataFileLoadError {
            get {
                return ResourceManager.GetString("DataFileLoadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Была отменена..
        /// </summary>
        public static string DataFileNotLoadedReason_Canceled {
            get {
                return ResourceManager.GetString("DataFileNotLoadedReason_Canceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка данных невозможна, ошибка при создании объекта данных на основе этого файла..
        /// </summary>
        public static string DataFileNotLoadedReason_CreateDataFileError {
            get {
                return ResourceManager.GetString("DataFileNotLoadedReason_CreateDataFileError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат файла данных не определен..
        /// </summary>
        public static string DataFileNotLoadedReason_FormatNotDefined {
            get {
                return ResourceManager.GetString("DataFileNotLoadedReason_FormatNotDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при инициализации данных..
        /// </summary>
        public static string DataFileNotLoadedReason_InitError {
            get {
                return ResourceManager.GetString("DataFileNotLoadedReason_InitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка в процессе загрузки данных..
        /// </summary>
        public static string DataFileNotLoadedReason_LoadError {
            get {
                return ResourceManager.GetString("DataFileNotLoadedReason_LoadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка данных невозможна.
        /// </summary>
        public static string DataLoadImpossible {
            get {
                return ResourceManager.GetString("DataLoadImpossible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка данных.
        /// </summary>
        public static string DataLoading {
            get {
                return ResourceManager.GetString("DataLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Протокол загрузки данных.
        /// </summary>
        public static string DataLoadProtocol {
            get {
                return ResourceManager.GetString("DataLoadProtocol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Протоколы загрузки данных.
        /// </summary>
        public static string DataLoadProtocolFileName {
            get {
                return ResourceManager.GetString("DataLoadProtocolFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка данных в проект завершена с предупреждениями.
        ///.
        /// </summary>
        public static string DataLoadWithWarnings {
            get {
                return ResourceManager.GetString("DataLoadWithWarnings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение данных.
        /// </summary>
        public static string DataReading {
            get {
                return ResourceManager.GetString("DataReading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение данных из файлов завершено.
        /// </summary>
        public static string DataReadingComplete {
            get {
                return ResourceManager.GetString("DataReadingComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установлен.
        /// </summary>
        public static string Defined {
            get {
                return ResourceManager.GetString("Defined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отмена.
        /// </summary>
        public static string EncodingViewCancel {
            get {
                return ResourceManager.GetString("EncodingViewCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кодировка файла.
        /// </summary>
        public static string EncodingViewEncoding {
            get {
                return ResourceManager.GetString("EncodingViewEncoding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Принять.
        /// </summary>
        public static string EncodingViewOk {
            get {
                return ResourceManager.GetString("EncodingViewOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор кодировки файла.
        /// </summary>
        public static string EncodingViewTitle {
            get {
                return ResourceManager.GetString("EncodingViewTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Есть.
        /// </summary>
        public static string Encryption {
            get {
                return ResourceManager.GetString("Encryption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Исключение.
        /// </summary>
        public static string Exception {
            get {
                return ResourceManager.GetString("Exception", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл.
        /// </summary>
        public static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Содержимое файла.
        /// </summary>
        public static string FileContents {
            get {
                return ResourceManager.GetString("FileContents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка файла.
        /// </summary>
        public static string FileLoading {
            get {
                return ResourceManager.GetString("FileLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка файла отменена.
        /// </summary>
        public static string FileLoadingCancel {
            get {
                return ResourceManager.GetString("FileLoadingCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка файлов завершена.
        /// </summary>
        public static string FileLoadingComplete {
            get {
                return ResourceManager.GetString("FileLoadingComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Определение форматов файлов.
        /// </summary>
        public static string FilesFormatsDetecting {
            get {
                return ResourceManager.GetString("FilesFormatsDetecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть.
        /// </summary>
        public static string Finish {
            get {
                return ResourceManager.GetString("Finish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат файла.
        /// </summary>
        public static string Format {
            get {
                return ResourceManager.GetString("Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неоднозначное обнаружение формата файла..
        /// </summary>
        public static string FormatAmbiguous {
            get {
                return ResourceManager.GetString("FormatAmbiguous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат файла выбран пользователем.
        ///.
        /// </summary>
        public static string FormatCannotBeDetected {
            get {
                return ResourceManager.GetString("FormatCannotBeDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат файла установлен..
        /// </summary>
        public static string FormatDefined {
            get {
                return ResourceManager.GetString("FormatDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат не задан.
        /// </summary>
        public static string FormatNotSelected {
            get {
                return ResourceManager.GetString("FormatNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестен формат файла..
        /// </summary>
        public static string FormatUnknown {
            get {
                return ResourceManager.GetString("FormatUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Далее.
        /// </summary>
        public static string FormatViewOk {
            get {
                return ResourceManager.GetString("FormatViewOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на от.
        /// </summary>
        public static string from {
            get {
                return ResourceManager.GetString("from", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загруженные файлы.
        /// </summary>
        public static string LoadedFiles {
            get {
                return ResourceManager.GetString("LoadedFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка файлов.
        /// </summary>
        public static string LoadFiles {
            get {
                return ResourceManager.GetString("LoadFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка данных была прервана.
        /// </summary>
        public static string LoadingDataAborted {
            get {
                return ResourceManager.GetString("LoadingDataAborted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка данных завершена.
        /// </summary>
        public static string LoadingDataCompleted {
            get {
                return ResourceManager.GetString("LoadingDataCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузить выделенные данные в проект.
        /// </summary>
        public static string LoadSelectedDataInProject {
            get {
                return ResourceManager.GetString("LoadSelectedDataInProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузить (далее).
        /// </summary>
        public static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет файлов (форматов) для загрузки.
        /// </summary>
        public static string NoFilesForDownload {
            get {
                return ResourceManager.GetString("NoFilesForDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет данных для загрузки.
        /// </summary>
        public static string NotDataForLoading {
            get {
                return ResourceManager.GetString("NotDataForLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавлены данные наблюдений.
        /// </summary>
        public static string ObservationLoaded {
            get {
                return ResourceManager.GetString("ObservationLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметр.
        /// </summary>
        public static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кол-во замеров.
        /// </summary>
        public static string SampleCount {
            get {
                return ResourceManager.GetString("SampleCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор данных.
        /// </summary>
        public static string SelectData {
            get {
                return ResourceManager.GetString("SelectData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите кодировку файла.
        /// </summary>
        public static string SelectEncoding {
            get {
                return ResourceManager.GetString("SelectEncoding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите формат файла.
        /// </summary>
        public static string SelectFileFormat {
            get {
                return ResourceManager.GetString("SelectFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка параметров загрузки.
        /// </summary>
        public static string SetParametersToolTip {
            get {
                return ResourceManager.GetString("SetParametersToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пропустить загрузку.
        /// </summary>
        public static string SkipLoading {
            get {
                return ResourceManager.GetString("SkipLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Первый.
        /// </summary>
        public static string StepFirst {
            get {
                return ResourceManager.GetString("StepFirst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не задан.
        /// </summary>
        public static string Undefined {
            get {
                return ResourceManager.GetString("Undefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестен.
        /// </summary>
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестен формат данных в файле &quot;{0}&quot;..
        /// </summary>
        public static string UnknownFileFormat {
            get {
                return ResourceManager.GetString("UnknownFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь явно не задал формат файла..
        /// </summary>
        public static string UserNotSelectedFormat {
            get {
                return ResourceManager.GetString("UserNotSelectedFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при попытки записи файла протокола. Для диагностики обратитесь к системному администратору..
        /// </summary>
        public static string WriteProtocolFileError {
            get {
                return ResourceManager.GetString("WriteProtocolFileError", resourceCulture);
            }
        }
    }
}
