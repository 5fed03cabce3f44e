#pragma warning disable 1591

namespace TALBERO.Files.LIS {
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
    public class LISResources {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LISResources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TALBERO.Files.LIS.LISResources", typeof(LISResources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Отказ .
        /// </summary>
        public static string Absent {
            get {
                return ResourceManager.GetString("Absent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дополнительные каналы .
        /// </summary>
        public static string AddParameters {
            get {
                return ResourceManager.GetString("AddParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить таблицу .
        /// </summary>
        public static string AddTable {
            get {
                return ResourceManager.GetString("AddTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Во всех кадрах канал глубины имеет одинаковые значения. Необходимо задать глубину вручную..
        /// </summary>
        public static string AllDepthsAreEqual {
            get {
                return ResourceManager.GetString("AllDepthsAreEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пропуск данных .
        /// </summary>
        public static string Blank {
            get {
                return ResourceManager.GetString("Blank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Калибровка .
        /// </summary>
        public static string Calibration {
            get {
                return ResourceManager.GetString("Calibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры двумерного канала .
        /// </summary>
        public static string Canal2DParameters {
            get {
                return ResourceManager.GetString("Canal2DParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество каналов: {0} .
        /// </summary>
        public static string CanalCount {
            get {
                return ResourceManager.GetString("CanalCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите каналы .
        /// </summary>
        public static string Canals {
            get {
                return ResourceManager.GetString("Canals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В настоящее время загрузка исследуемых сигналов невозможна, т.к. не определен канал глубины. .
        /// </summary>
        public static string CanNotLoadObservationWithoutDepthCanal {
            get {
                return ResourceManager.GetString("CanNotLoadObservationWithoutDepthCanal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно записать в файл {0}: {1}.
        /// </summary>
        public static string CanNotWriteFile {
            get {
                return ResourceManager.GetString("CanNotWriteFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Канал .
        /// </summary>
        public static string Channel {
            get {
                return ResourceManager.GetString("Channel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Очистить параметры .
        /// </summary>
        public static string ClearParameters {
            get {
                return ResourceManager.GetString("ClearParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть диалоговое окно мастера настройки кадров и продолжить экспорт данных?.
        /// </summary>
        public static string CloseDialogAndContinueExportQ {
            get {
                return ResourceManager.GetString("CloseDialogAndContinueExportQ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя столбца .
        /// </summary>
        public static string ColumnName {
            get {
                return ResourceManager.GetString("ColumnName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя столбца должно быть больше 0 символов и не более 32 символов..
        /// </summary>
        public static string ColumnNameDesc {
            get {
                return ResourceManager.GetString("ColumnNameDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Наименование .
        /// </summary>
        public static string ColumnNameMnem {
            get {
                return ResourceManager.GetString("ColumnNameMnem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Единицы измерения .
        /// </summary>
        public static string ColumnNameUnits {
            get {
                return ResourceManager.GetString("ColumnNameUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение параметра .
        /// </summary>
        public static string ColumnNameValue {
            get {
                return ResourceManager.GetString("ColumnNameValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок данных .
        /// </summary>
        public static string DataBlock {
            get {
                return ResourceManager.GetString("DataBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат данных .
        /// </summary>
        public static string DataSpecifications {
            get {
                return ResourceManager.GetString("DataSpecifications", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись данных .
        /// </summary>
        public static string DataWriting {
            get {
                return ResourceManager.GetString("DataWriting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата .
        /// </summary>
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дефектограмма .
        /// </summary>
        public static string Defectogram {
            get {
                return ResourceManager.GetString("Defectogram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание .
        /// </summary>
        public static string Definition {
            get {
                return ResourceManager.GetString("Definition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задержка .
        /// </summary>
        public static string Delay {
            get {
                return ResourceManager.GetString("Delay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить параметр .
        /// </summary>
        public static string DelParameters {
            get {
                return ResourceManager.GetString("DelParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Канал глубины не монотонен. Визуализация результатов будет не корректной..
        /// </summary>
        public static string DepthCanalIsNotMonotone {
            get {
                return ResourceManager.GetString("DepthCanalIsNotMonotone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Канал глубины .
        /// </summary>
        public static string DepthChannel {
            get {
                return ResourceManager.GetString("DepthChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интервал по глубине .
        /// </summary>
        public static string DepthInterval {
            get {
                return ResourceManager.GetString("DepthInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на На одном кадре записано только одно значение для канала глубины. Необходимо установить шаг по глубине между соседними кадрами..
        /// </summary>
        public static string DepthOneOnRecord {
            get {
                return ResourceManager.GetString("DepthOneOnRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коррекция глубин .
        /// </summary>
        public static string DepthsCorrection {
            get {
                return ResourceManager.GetString("DepthsCorrection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дополнить данные значениями каналов глубины в соответствии с формулой: H(i) = Hmin + Step * i, где Hmin - минимальное значение глубины, Step - шаг по глубине, i - номер кадра, в котором записано недостающее значение глубины. .
        /// </summary>
        public static string DepthsCorrectionFilling {
            get {
                return ResourceManager.GetString("DepthsCorrectionFilling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Единица измерения глубины .
        /// </summary>
        public static string DepthUnit {
            get {
                return ResourceManager.GetString("DepthUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Единица измерения глубины установлена см..
        /// </summary>
        public static string DepthUnitsSetToCentimeter {
            get {
                return ResourceManager.GetString("DepthUnitsSetToCentimeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должна измениться единица измерения глубины. Изменить?.
        /// </summary>
        public static string DepthUnitWillChanged {
            get {
                return ResourceManager.GetString("DepthUnitWillChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение .
        /// </summary>
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление .
        /// </summary>
        public static string Direction {
            get {
                return ResourceManager.GetString("Direction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Спуск .
        /// </summary>
        public static string Down {
            get {
                return ResourceManager.GetString("Down", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В файле есть дублирующиеся мнемоники. Откроется окно редактирования данных.
        ///По окончании редактирования данные будут загружены в программу..
        /// </summary>
        public static string DuplicateMnemonics {
            get {
                return ResourceManager.GetString("DuplicateMnemonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка в заголовке физической записи..
        /// </summary>
        public static string ErrorInPHRHeader {
            get {
                return ResourceManager.GetString("ErrorInPHRHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка в блоке данных. Файлы LIS уровня 3 не поддерживаются программой..
        /// </summary>
        public static string ErrorInTifBlock {
            get {
                return ResourceManager.GetString("ErrorInTifBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка загрузки данных {0}, {1}..
        /// </summary>
        public static string ErrorLoadDataBlock {
            get {
                return ResourceManager.GetString("ErrorLoadDataBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при чтении грид {0} из файла {1}..
        /// </summary>
        public static string ErrorReadLogicalRecord {
            get {
                return ResourceManager.GetString("ErrorReadLogicalRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспорт в LIS .
        /// </summary>
        public static string ExportLis {
            get {
                return ResourceManager.GetString("ExportLis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл .
        /// </summary>
        public static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно открыть файл для чтения: {0}.
        /// </summary>
        public static string FileCanNotOpenForRead {
            get {
                return ResourceManager.GetString("FileCanNotOpenForRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация о формате файла .
        /// </summary>
        public static string FileHeader {
            get {
                return ResourceManager.GetString("FileHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка файла .
        /// </summary>
        public static string FileLoading {
            get {
                return ResourceManager.GetString("FileLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя файла .
        /// </summary>
        public static string FileName {
            get {
                return ResourceManager.GetString("FileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл не существует..
        /// </summary>
        public static string FileNotExist {
            get {
                return ResourceManager.GetString("FileNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип файла .
        /// </summary>
        public static string FileType {
            get {
                return ResourceManager.GetString("FileType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файлы .
        /// </summary>
        public static string FormatDescription {
            get {
                return ResourceManager.GetString("FormatDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение шага по глубине между кадрами некорректное. Выводимые данные могут быть не корректны..
        /// </summary>
        public static string IncorrectStepBetweenFrame {
            get {
                return ResourceManager.GetString("IncorrectStepBetweenFrame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация .
        /// </summary>
        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информационный блок .
        /// </summary>
        public static string InformationBlock {
            get {
                return ResourceManager.GetString("InformationBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузить .
        /// </summary>
        public static string Load {
            get {
                return ResourceManager.GetString("Load", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка данных .
        /// </summary>
        public static string LoadData {
            get {
                return ResourceManager.GetString("LoadData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка данных завершена .
        /// </summary>
        public static string LoadDataEnded {
            get {
                return ResourceManager.GetString("LoadDataEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение файла завершено .
        /// </summary>
        public static string LoadFileEnded {
            get {
                return ResourceManager.GetString("LoadFileEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка, подождите несколько секунд .
        /// </summary>
        public static string LoadingInformation {
            get {
                return ResourceManager.GetString("LoadingInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение логического файла завершено .
        /// </summary>
        public static string LoadLogicalFileEnded {
            get {
                return ResourceManager.GetString("LoadLogicalFileEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка данных в формате LIS .
        /// </summary>
        public static string LoadProcessName {
            get {
                return ResourceManager.GetString("LoadProcessName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Включить загрузку исследуемых сигналов .
        /// </summary>
        public static string LoadSpecificationAndCreateObservation {
            get {
                return ResourceManager.GetString("LoadSpecificationAndCreateObservation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка исследуемых сигналов завершена..
        /// </summary>
        public static string LoadSpecificationAndCreateObservationEnded {
            get {
                return ResourceManager.GetString("LoadSpecificationAndCreateObservationEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Протокол .
        /// </summary>
        public static string Logging {
            get {
                return ResourceManager.GetString("Logging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Метка .
        /// </summary>
        public static string Mark {
            get {
                return ResourceManager.GetString("Mark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мнемоника .
        /// </summary>
        public static string Mnemonica {
            get {
                return ResourceManager.GetString("Mnemonica", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мнемоника не может быть пустой и на более 4 символов.
        ///.
        /// </summary>
        public static string MnemonicLengthError {
            get {
                return ResourceManager.GetString("MnemonicLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Длина мнемоники должна быть равна 4 символам..
        /// </summary>
        public static string MnemonicsLimit {
            get {
                return ResourceManager.GetString("MnemonicsLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мнемоника может состоять только из заглавных букв латинского алфавита и цифр..
        /// </summary>
        public static string MnemonicsWS {
            get {
                return ResourceManager.GetString("MnemonicsWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя .
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать таблицу .
        /// </summary>
        public static string NewTable {
            get {
                return ResourceManager.GetString("NewTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет .
        /// </summary>
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Канал глубины не монотонен. Разбивка по заголовкам кадров будет невозможна..
        /// </summary>
        public static string NonMonotoneDepths {
            get {
                return ResourceManager.GetString("NonMonotoneDepths", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данных для загрузки нет..
        /// </summary>
        public static string NotDataForLoad {
            get {
                return ResourceManager.GetString("NotDataForLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не задан канал глубины. Необходимо задать мнемонику, соответствующую каналу глубины в соответствии с описанием формата первого кадра..
        /// </summary>
        public static string NotDepthCanal {
            get {
                return ResourceManager.GetString("NotDepthCanal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В выбранном формате данных нет кода представления канала глубины. В соответствии со стандартом LIS этот код должен быть определен всегда. Выберите другой формат данных..
        /// </summary>
        public static string NotDepthPresentationCode {
            get {
                return ResourceManager.GetString("NotDepthPresentationCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Каналы, которые будут загружены в программу: .
        /// </summary>
        public static string NotLoadableCanals {
            get {
                return ResourceManager.GetString("NotLoadableCanals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно определить количество строб. Проверьте значение указанных параметров..
        /// </summary>
        public static string NullDepthCount {
            get {
                return ResourceManager.GetString("NullDepthCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Исследование .
        /// </summary>
        public static string Observation {
            get {
                return ResourceManager.GetString("Observation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создано {0} из {1} исследований .
        /// </summary>
        public static string ObservationCreated {
            get {
                return ResourceManager.GetString("ObservationCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кадры .
        /// </summary>
        public static string Parameter {
            get {
                return ResourceManager.GetString("Parameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя .
        /// </summary>
        public static string ParameterName {
            get {
                return ResourceManager.GetString("ParameterName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задержка .
        /// </summary>
        public static string ParameterSet {
            get {
                return ResourceManager.GetString("ParameterSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Набор параметров .
        /// </summary>
        public static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Считывание файла .
        /// </summary>
        public static string ReadFile {
            get {
                return ResourceManager.GetString("ReadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение было прервано пользователем.
        /// </summary>
        public static string ReadFileCanceled {
            get {
                return ResourceManager.GetString("ReadFileCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл успешно загружен .
        /// </summary>
        public static string ReadFileEnded {
            get {
                return ResourceManager.GetString("ReadFileEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение логических записей {0}/{1}.
        /// </summary>
        public static string ReadLogicalRecords {
            get {
                return ResourceManager.GetString("ReadLogicalRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка целостности данных завершена..
        /// </summary>
        public static string ReadLogicalRecordsEnded {
            get {
                return ResourceManager.GetString("ReadLogicalRecordsEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Образец .
        /// </summary>
        public static string Sample {
            get {
                return ResourceManager.GetString("Sample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество строб {0} .
        /// </summary>
        public static string SampleCount {
            get {
                return ResourceManager.GetString("SampleCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение количества строб больше единицы..
        /// </summary>
        public static string SampleCountGreaterThan1 {
            get {
                return ResourceManager.GetString("SampleCountGreaterThan1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение шага по сэмплам должно быть больше чем 0.
        /// </summary>
        public static string SampleMustBeGreaterThanZero {
            get {
                return ResourceManager.GetString("SampleMustBeGreaterThanZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаг по сэмплам .
        /// </summary>
        public static string SampleStep {
            get {
                return ResourceManager.GetString("SampleStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор загружаемых каналов, подождите несколько секунд .
        /// </summary>
        public static string SelectingCanals {
            get {
                return ResourceManager.GetString("SelectingCanals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройка .
        /// </summary>
        public static string Setting {
            get {
                return ResourceManager.GetString("Setting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фиксированная задержка по глубине .
        /// </summary>
        public static string SignalDelay {
            get {
                return ResourceManager.GetString("SignalDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Размер .
        /// </summary>
        public static string Size {
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Спецификация .
        /// </summary>
        public static string Specification {
            get {
                return ResourceManager.GetString("Specification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок описания данных .
        /// </summary>
        public static string SpecificationBlock {
            get {
                return ResourceManager.GetString("SpecificationBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Старт чтения логического файла LIS .
        /// </summary>
        public static string StartLoadLogicalFile {
            get {
                return ResourceManager.GetString("StartLoadLogicalFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаг .
        /// </summary>
        public static string step {
            get {
                return ResourceManager.GetString("step", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должна измениться единица измерения шага между кадрами. Изменить?.
        /// </summary>
        public static string StepBetweenFrameUnitWillChanged {
            get {
                return ResourceManager.GetString("StepBetweenFrameUnitWillChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на от .
        /// </summary>
        public static string stepFrom {
            get {
                return ResourceManager.GetString("stepFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В текущем файле уже существует набор данных на выбранном диске. Перезапись нового набора данных невозможна..
        /// </summary>
        public static string TifBlockExist {
            get {
                return ResourceManager.GetString("TifBlockExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не определено .
        /// </summary>
        public static string Undefine {
            get {
                return ResourceManager.GetString("Undefine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не определена единица измерения канала глубины. Выберите канал в дереве и установите соответствующее значение в редакторе каналов в поле “Единицы”. .
        /// </summary>
        public static string UndefineDepthCanalUnits {
            get {
                return ResourceManager.GetString("UndefineDepthCanalUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не определена единица измерения глубины. Укажите соответствующее значение..
        /// </summary>
        public static string UndefineDepthUnit {
            get {
                return ResourceManager.GetString("UndefineDepthUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Единица измерения шага по глубине между кадрами не определена. Укажите соответствующее значение..
        /// </summary>
        public static string UndefineStepBetweenFrameUnit {
            get {
                return ResourceManager.GetString("UndefineStepBetweenFrameUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение не определено .
        /// </summary>
        public static string UndefineValue {
            get {
                return ResourceManager.GetString("UndefineValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Единица измерения .
        /// </summary>
        public static string Units {
            get {
                return ResourceManager.GetString("Units", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Единица измерения параметра не может быть пустой и не более 4 символов..
        /// </summary>
        public static string UnitsLengthError {
            get {
                return ResourceManager.GetString("UnitsLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подъем .
        /// </summary>
        public static string Up {
            get {
                return ResourceManager.GetString("Up", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение канала .
        /// </summary>
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сигнал волны .
        /// </summary>
        public static string WaveSignal {
            get {
                return ResourceManager.GetString("WaveSignal", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
