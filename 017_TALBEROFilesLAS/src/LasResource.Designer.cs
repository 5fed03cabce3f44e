namespace TALBERO.Files.LAS
{
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LasResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LasResource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TALBERO.Files.LAS.LasResource", typeof(LasResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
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
        ///   Looks up a localized string similar to Разрыв обработки данных..
        /// </summary>
        public static string AbortDataBlock {
            get {
                return ResourceManager.GetString("AbortDataBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to n.d..
        /// </summary>
        public static string Absent {
            get {
                return ResourceManager.GetString("Absent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неверный шаг глубин..
        /// </summary>
        public static string BadDepthInterval {
            get {
                return ResourceManager.GetString("BadDepthInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не удается записать файл. Файл недоступен для записи..
        /// </summary>
        public static string CanNotWriteFile {
            get {
                return ResourceManager.GetString("CanNotWriteFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Формирование кривой глубин по кривой&apos;кривая&apos;.
        /// </summary>
        public static string CreateDepthCurveByCurve {
            get {
                return ResourceManager.GetString("CreateDepthCurveByCurve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Формирование кривой глубин по шагу и началу, коней кривой &apos;кривая&apos;.
        /// </summary>
        public static string CreateDepthCurveByStep {
            get {
                return ResourceManager.GetString("CreateDepthCurveByStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ошибка формирования кривой глубин..
        /// </summary>
        public static string CreateDepthCurveError {
            get {
                return ResourceManager.GetString("CreateDepthCurveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to кривые не выбраны.
        /// </summary>
        public static string CurveNotSelected {
            get {
                return ResourceManager.GetString("CurveNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to раздел Curves отсутствует в файле формата LAS 3.0.
        /// </summary>
        public static string CurvesAbsent {
            get {
                return ResourceManager.GetString("CurvesAbsent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Раздел Curves~ не найден..
        /// </summary>
        public static string CurvesSectionNotFound {
            get {
                return ResourceManager.GetString("CurvesSectionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Количество данных в кривой &apos;{0}&apos; больше, чем количество кривых в разделе ~CURVES..
        /// </summary>
        public static string DataCountMoreThanCurveCount {
            get {
                return ResourceManager.GetString("DataCountMoreThanCurveCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Количество данных в &apos;{0}&apos; не равно количеству кривых в разделе ~CURVES..
        /// </summary>
        public static string DataCountNotEqualCurveCount {
            get {
                return ResourceManager.GetString("DataCountNotEqualCurveCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Секция данных не найдена..
        /// </summary>
        public static string DataNotFound {
            get {
                return ResourceManager.GetString("DataNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Секция данных {0} не найдена..
        /// </summary>
        public static string DataSectionNotFound {
            get {
                return ResourceManager.GetString("DataSectionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Удаляются выбранные параметры.
        /// </summary>
        public static string DeleteSelectedParams {
            get {
                return ResourceManager.GetString("DeleteSelectedParams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to кривая глубин {0}.
        /// </summary>
        public static string DepthCurve {
            get {
                return ResourceManager.GetString("DepthCurve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Кривая глубин пуста..
        /// </summary>
        public static string DepthCurveIsEmpty {
            get {
                return ResourceManager.GetString("DepthCurveIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Кривая глубин не задана..
        /// </summary>
        public static string DepthCurveNotFound {
            get {
                return ResourceManager.GetString("DepthCurveNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Кривая глубин или шаг кривой глубин не найдены..
        /// </summary>
        public static string DepthCurveOrDepthIntervalNotSet {
            get {
                return ResourceManager.GetString("DepthCurveOrDepthIntervalNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DepthInterval.
        /// </summary>
        public static string DepthInterval {
            get {
                return ResourceManager.GetString("DepthInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Интервалы глубин не совпадают с интервалом кривой глубин..
        /// </summary>
        public static string DepthIntervalsNotEquals {
            get {
                return ResourceManager.GetString("DepthIntervalsNotEquals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Производится исправление кривой глубин.
        /// </summary>
        public static string DepthsCorrection {
            get {
                return ResourceManager.GetString("DepthsCorrection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Производится заполнение кривой глубин..
        /// </summary>
        public static string DepthsCorrectionFilling {
            get {
                return ResourceManager.GetString("DepthsCorrectionFilling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В кривой глубин есть неопределенные значения..
        /// </summary>
        public static string DepthUndefine {
            get {
                return ResourceManager.GetString("DepthUndefine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Единицы измерения глубин из файла: .
        /// </summary>
        public static string DepthUnits {
            get {
                return ResourceManager.GetString("DepthUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Единица измерения кривой глубин &apos;{0}&apos; не указана..
        /// </summary>
        public static string DepthUnitsNotFound {
            get {
                return ResourceManager.GetString("DepthUnitsNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не определена единица измерения длины кривой глубин &apos;{0}&apos;, принимается  - метр..
        /// </summary>
        public static string DepthUnitsUndefined {
            get {
                return ResourceManager.GetString("DepthUnitsUndefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Описание.
        /// </summary>
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Глубины упорядочены по убыванию..
        /// </summary>
        public static string DirectionDown {
            get {
                return ResourceManager.GetString("DirectionDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Глубины упорядочены по возрастанию..
        /// </summary>
        public static string DirectionUp {
            get {
                return ResourceManager.GetString("DirectionUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выгрузка.
        /// </summary>
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выгрузка в LAS.
        /// </summary>
        public static string ExportLas {
            get {
                return ResourceManager.GetString("ExportLas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Загрузка файла:  .
        /// </summary>
        public static string FileLoading {
            get {
                return ResourceManager.GetString("FileLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Конец интервала глубин.
        /// </summary>
        public static string Finish {
            get {
                return ResourceManager.GetString("Finish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неверный формат строки ~A..
        /// </summary>
        public static string IncorrectStringFormat {
            get {
                return ResourceManager.GetString("IncorrectStringFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Некорректное значение .
        /// </summary>
        public static string IncorrectValue {
            get {
                return ResourceManager.GetString("IncorrectValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В секции.
        /// </summary>
        public static string InSection {
            get {
                return ResourceManager.GetString("InSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Некорректный размер кривой.
        /// </summary>
        public static string InvalidCurveSize {
            get {
                return ResourceManager.GetString("InvalidCurveSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Некорректное  значение шага глубин..
        /// </summary>
        public static string InvalidStep {
            get {
                return ResourceManager.GetString("InvalidStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Загрузка.
        /// </summary>
        public static string Load {
            get {
                return ResourceManager.GetString("Load", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Загрузка данных из файла .LAS.
        /// </summary>
        public static string LoadingInformation {
            get {
                return ResourceManager.GetString("LoadingInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Загрузка в LAS.
        /// </summary>
        public static string LoadProcessName {
            get {
                return ResourceManager.GetString("LoadProcessName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Мнемоника.
        /// </summary>
        public static string Mnemonic {
            get {
                return ResourceManager.GetString("Mnemonic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Данные для записи отсутствуют..
        /// </summary>
        public static string NotDataForWrite {
            get {
                return ResourceManager.GetString("NotDataForWrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Пустое значение для &apos;{0}&apos; не найдено..
        /// </summary>
        public static string NullNotFound {
            get {
                return ResourceManager.GetString("NullNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Некорректное значение для неопределенного значения..
        /// </summary>
        public static string NullValueIncorrect {
            get {
                return ResourceManager.GetString("NullValueIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Примечание.
        /// </summary>
        public static string Observation {
            get {
                return ResourceManager.GetString("Observation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Прочее.
        /// </summary>
        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Наименование параметра.
        /// </summary>
        public static string ParameterName {
            get {
                return ResourceManager.GetString("ParameterName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Параметры.
        /// </summary>
        public static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Раздел.
        /// </summary>
        public static string Section {
            get {
                return ResourceManager.GetString("Section", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Секция {0} встречается более одного раза, данные в секции {0} не будут включены в загружаемые данные..
        /// </summary>
        public static string SectionExist {
            get {
                return ResourceManager.GetString("SectionExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выбор данных.
        /// </summary>
        public static string SelectData {
            get {
                return ResourceManager.GetString("SelectData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выбор кривых.
        /// </summary>
        public static string SelectingCanals {
            get {
                return ResourceManager.GetString("SelectingCanals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Начало интервала глубин.
        /// </summary>
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Начало интервала глубин не найдено..
        /// </summary>
        public static string StartNotFound {
            get {
                return ResourceManager.GetString("StartNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Начало интервала глубин не задано..
        /// </summary>
        public static string StartNotSet {
            get {
                return ResourceManager.GetString("StartNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Некорректное значение начала интервала глубин..
        /// </summary>
        public static string StartValueIncorrect {
            get {
                return ResourceManager.GetString("StartValueIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to шаг.
        /// </summary>
        public static string step {
            get {
                return ResourceManager.GetString("step", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to из.
        /// </summary>
        public static string stepFrom {
            get {
                return ResourceManager.GetString("stepFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Шаг равен 0..
        /// </summary>
        public static string StepIsZero {
            get {
                return ResourceManager.GetString("StepIsZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Шаг [M].
        /// </summary>
        public static string StepM {
            get {
                return ResourceManager.GetString("StepM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Шаг глубин не найден..
        /// </summary>
        public static string StepNotFound {
            get {
                return ResourceManager.GetString("StepNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Шаг глубин не задан..
        /// </summary>
        public static string StepNotSet {
            get {
                return ResourceManager.GetString("StepNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Некорректное значение шага глубин..
        /// </summary>
        public static string StepValueIncorrect {
            get {
                return ResourceManager.GetString("StepValueIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Конец интервала глубин не найден..
        /// </summary>
        public static string StopNotFound {
            get {
                return ResourceManager.GetString("StopNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Конец интервала глубин не задан..
        /// </summary>
        public static string StopNotSet {
            get {
                return ResourceManager.GetString("StopNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Некорректное значение конца интервала глубин..
        /// </summary>
        public static string StopValueIncorrect {
            get {
                return ResourceManager.GetString("StopValueIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Единицы измерения.
        /// </summary>
        public static string Units {
            get {
                return ResourceManager.GetString("Units", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Значение.
        /// </summary>
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Версия.
        /// </summary>
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Строка версии не найден..
        /// </summary>
        public static string VersionNotFound {
            get {
                return ResourceManager.GetString("VersionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Раздел Version~ не найден или не является первым в файле..
        /// </summary>
        public static string VersionSectionNotFound {
            get {
                return ResourceManager.GetString("VersionSectionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Параметры скважины.
        /// </summary>
        public static string WellParameters {
            get {
                return ResourceManager.GetString("WellParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cекция Well~ не найдена..
        /// </summary>
        public static string WellSectionNotFound {
            get {
                return ResourceManager.GetString("WellSectionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отсутствует строка ~A = Depth, оборачиваемость определяется ~VERSION..
        /// </summary>
        public static string WrapNotFound {
            get {
                return ResourceManager.GetString("WrapNotFound", resourceCulture);
            }
        }
    }
}
