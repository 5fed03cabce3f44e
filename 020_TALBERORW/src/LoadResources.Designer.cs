namespace TALBERO.RW {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LoadResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LoadResources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TALBERO.RW.LoadResources", typeof(LoadResources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Неоднозначно.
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
        ///   Ищет локализованную строку, похожую на Отмена.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка данных невозможна, так как все файлы, добавленные для загрузки, содержат формат который не был определён автоматически. Пожалуйста опишите формат для выбранных файлов..
        /// </summary>
        public static string CanNotLoadData {
            get {
                return ResourceManager.GetString("CanNotLoadData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Канал.
        /// </summary>
        public static string Channel {
            get {
                return ResourceManager.GetString("Channel", resourceCulture);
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
        ///   Ищет локализованную строку, похожую на Произошла ошибка при загрузке файла: {0}.
        /// </summary>
        public static string DataFileLoadError {
            get {
                return ResourceManager.GetString("DataFileLoadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция отменена пользователем.
        /// </summary>
        public static string DataFileNotLoadedReason_Canceled {
            get {
                return ResourceManager.GetString("DataFileNotLoadedReason_Canceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Произошла неизвестная ошибка при инициализации файла.
        /// </summary>
        public static string DataFileNotLoadedReason_CreateDataFileError {
            get {
                return ResourceManager.GetString("DataFileNotLoadedReason_CreateDataFileError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат не был определен. Возможно это необработанный файл или неизвестный формат данных..
        /// </summary>
        public static string DataFileNotLoadedReason_FormatNotDefined {
            get {
                return ResourceManager.GetString("DataFileNotLoadedReason_FormatNotDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Произошла ошибка при инициализации загрузчика..
        /// </summary>
        public static string DataFileNotLoadedReason_InitError {
            get {
                return ResourceManager.GetString("DataFileNotLoadedReason_InitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Произошла ошибка при загрузке файла. Скорее всего файл поврежден или просто не обрабатывается загрузчиком. Если уверены что данные в файле верны обратитесь в службу технической поддержки.
        /// </summary>
        public static string DataFileNotLoadedReason_LoadError {
            get {
                return ResourceManager.GetString("DataFileNotLoadedReason_LoadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка данных из всех файлов невозможна..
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
        ///   Ищет локализованную строку, похожую на Протокол загрузки файла.
        /// </summary>
        public static string DataLoadProtocol {
            get {
                return ResourceManager.GetString("DataLoadProtocol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LogLoadReport.html.
        /// </summary>
        public static string DataLoadProtocolFileName {
            get {
                return ResourceManager.GetString("DataLoadProtocolFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка данных успешно завершена. Однако при выполнении операции были обнаружены проблемы. Полный перечень этих проблем можно найти в протоколе..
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
        ///   Ищет локализованную строку, похожую на Чтение данных завершенно.
        /// </summary>
        public static string DataReadingComplete {
            get {
                return ResourceManager.GetString("DataReadingComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задано.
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
        ///   Ищет локализованную строку, похожую на Кодировка.
        /// </summary>
        public static string EncodingViewEncoding {
            get {
                return ResourceManager.GetString("EncodingViewEncoding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ок.
        /// </summary>
        public static string EncodingViewOk {
            get {
                return ResourceManager.GetString("EncodingViewOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите кодировку.
        /// </summary>
        public static string EncodingViewTitle {
            get {
                return ResourceManager.GetString("EncodingViewTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кодировка.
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
        ///   Ищет локализованную строку, похожую на Операция была отменена пользователем.
        /// </summary>
        public static string FileLoadingCancel {
            get {
                return ResourceManager.GetString("FileLoadingCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка завершена.
        /// </summary>
        public static string FileLoadingComplete {
            get {
                return ResourceManager.GetString("FileLoadingComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Определение форматов файлов....
        /// </summary>
        public static string FilesFormatsDetecting {
            get {
                return ResourceManager.GetString("FilesFormatsDetecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Завершить.
        /// </summary>
        public static string Finish {
            get {
                return ResourceManager.GetString("Finish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат.
        /// </summary>
        public static string Format {
            get {
                return ResourceManager.GetString("Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат определен неоднозначно.
        /// </summary>
        public static string FormatAmbiguous {
            get {
                return ResourceManager.GetString("FormatAmbiguous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат не определен.
        /// </summary>
        public static string FormatCannotBeDetected {
            get {
                return ResourceManager.GetString("FormatCannotBeDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат задан.
        /// </summary>
        public static string FormatDefined {
            get {
                return ResourceManager.GetString("FormatDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат не выбран.
        /// </summary>
        public static string FormatNotSelected {
            get {
                return ResourceManager.GetString("FormatNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат не определен.
        /// </summary>
        public static string FormatUnknown {
            get {
                return ResourceManager.GetString("FormatUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ок.
        /// </summary>
        public static string FormatViewOk {
            get {
                return ResourceManager.GetString("FormatViewOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на из.
        /// </summary>
        public static string from {
            get {
                return ResourceManager.GetString("from", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество загруженных файлов.
        /// </summary>
        public static string LoadedFiles {
            get {
                return ResourceManager.GetString("LoadedFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество загруженных каналов.
        /// </summary>
        public static string LoadedWellLogs {
            get {
                return ResourceManager.GetString("LoadedWellLogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузить данные.
        /// </summary>
        public static string LoadFiles {
            get {
                return ResourceManager.GetString("LoadFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка данных прервана пользователем.
        /// </summary>
        public static string LoadingDataAborted {
            get {
                return ResourceManager.GetString("LoadingDataAborted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные загружены.
        /// </summary>
        public static string LoadingDataCompleted {
            get {
                return ResourceManager.GetString("LoadingDataCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузить выбранные данные в проект.
        /// </summary>
        public static string LoadSelectedDataInProject {
            get {
                return ResourceManager.GetString("LoadSelectedDataInProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Далее.
        /// </summary>
        public static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В списке на загрузку нет файлов.
        /// </summary>
        public static string NoFilesForDownload {
            get {
                return ResourceManager.GetString("NoFilesForDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В списке на загрузку нет данных.
        /// </summary>
        public static string NotDataForLoading {
            get {
                return ResourceManager.GetString("NotDataForLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры.
        /// </summary>
        public static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество отсчетов.
        /// </summary>
        public static string SampleCount {
            get {
                return ResourceManager.GetString("SampleCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные для загрузки.
        /// </summary>
        public static string SelectData {
            get {
                return ResourceManager.GetString("SelectData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите кодировку для загружаемого файла..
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
        ///   Ищет локализованную строку, похожую на Установка параметров выполнения операции.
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
        ///   Ищет локализованную строку, похожую на Шаг первый.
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
        ///   Ищет локализованную строку, похожую на Не задано.
        /// </summary>
        public static string Undefined {
            get {
                return ResourceManager.GetString("Undefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестно.
        /// </summary>
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не определен формат загружаемого файла. Возможно это неподдерживаемый формат..
        /// </summary>
        public static string UnknownFileFormat {
            get {
                return ResourceManager.GetString("UnknownFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы не определили формат для некоторых файлов.
        ///
        ///Загрузка данных невозможна.
        /// </summary>
        public static string UserNotSelectedFormat {
            get {
                return ResourceManager.GetString("UserNotSelectedFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Произошла ошибка при записи файла протокола загрузки..
        /// </summary>
        public static string WriteProtocolFileError {
            get {
                return ResourceManager.GetString("WriteProtocolFileError", resourceCulture);
            }
        }
    }
}
