namespace TALBERO.Files.DLIS {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // внутри ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DLISResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DLISResources() {
        }
        
        /// <summary>
        ///   Содержит кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TALBERO.Files.DLIS.DLISResources", typeof(DLISResources).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на All depths are equal.
        /// </summary>
        internal static string AllDepthsAreEqual {
            get {
                return ResourceManager.GetString("AllDepthsAreEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Angular Drift.
        /// </summary>
        internal static string AngularDrift {
            get {
                return ResourceManager.GetString("AngularDrift", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Axis.
        /// </summary>
        internal static string Axis {
            get {
                return ResourceManager.GetString("Axis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Borehole drift.
        /// </summary>
        internal static string BoreholeDrift {
            get {
                return ResourceManager.GetString("BoreholeDrift", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cannot load 2D parameters.
        /// </summary>
        internal static string Canal2DParameters {
            get {
                return ResourceManager.GetString("Canal2DParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Canals count.
        /// </summary>
        internal static string CanalCount {
            get {
                return ResourceManager.GetString("CanalCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Canal name.
        /// </summary>
        internal static string CanalName {
            get {
                return ResourceManager.GetString("CanalName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cannot load observation without depth canal.
        /// </summary>
        internal static string CanNotLoadObservationWithoutDepthCanal {
            get {
                return ResourceManager.GetString("CanNotLoadObservationWithoutDepthCanal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Channels.
        /// </summary>
        internal static string Channels {
            get {
                return ResourceManager.GetString("Channels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Comments.
        /// </summary>
        internal static string Comments {
            get {
                return ResourceManager.GetString("Comments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Coordinates.
        /// </summary>
        internal static string Coordinates {
            get {
                return ResourceManager.GetString("Coordinates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Write data.
        /// </summary>
        internal static string DataWriting {
            get {
                return ResourceManager.GetString("DataWriting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Date.
        /// </summary>
        internal static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Decreasing.
        /// </summary>
        internal static string Decreasing {
            get {
                return ResourceManager.GetString("Decreasing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Depth interval.
        /// </summary>
        internal static string DepthInterval {
            get {
                return ResourceManager.GetString("DepthInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Vertical depth correction.
        /// </summary>
        internal static string DepthsCorrection {
            get {
                return ResourceManager.GetString("DepthsCorrection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The vertical depth correction is done by filling.
        /// </summary>
        internal static string DepthsCorrectionFilling {
            get {
                return ResourceManager.GetString("DepthsCorrectionFilling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Depth step.
        /// </summary>
        internal static string DepthStep {
            get {
                return ResourceManager.GetString("DepthStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Descryption.
        /// </summary>
        internal static string Descryption {
            get {
                return ResourceManager.GetString("Descryption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Dimension.
        /// </summary>
        internal static string Dimension {
            get {
                return ResourceManager.GetString("Dimension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Direction.
        /// </summary>
        internal static string Direction {
            get {
                return ResourceManager.GetString("Direction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Down.
        /// </summary>
        internal static string Down {
            get {
                return ResourceManager.GetString("Down", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Equipment.
        /// </summary>
        internal static string Equipment {
            get {
                return ResourceManager.GetString("Equipment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error while load data blocks.
        /// </summary>
        internal static string ErrorLoadDataBlock {
            get {
                return ResourceManager.GetString("ErrorLoadDataBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error while reading logical record.
        /// </summary>
        internal static string ErrorReadLogicalRecord {
            get {
                return ResourceManager.GetString("ErrorReadLogicalRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Export DLIS file.
        /// </summary>
        internal static string ExportDlis {
            get {
                return ResourceManager.GetString("ExportDlis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на File.
        /// </summary>
        internal static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на File can not open for read, because it&apos;s opened by another program..
        /// </summary>
        internal static string FileCanNotOpenForRead {
            get {
                return ResourceManager.GetString("FileCanNotOpenForRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error while load file.
        /// </summary>
        internal static string FileError {
            get {
                return ResourceManager.GetString("FileError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Filename.
        /// </summary>
        internal static string FileName {
            get {
                return ResourceManager.GetString("FileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на File not exist, or it&apos;s is a folder..
        /// </summary>
        internal static string FileNotExist {
            get {
                return ResourceManager.GetString("FileNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Format description properties.
        /// </summary>
        internal static string FormatDescription {
            get {
                return ResourceManager.GetString("FormatDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Frame.
        /// </summary>
        internal static string Frame {
            get {
                return ResourceManager.GetString("Frame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Frames.
        /// </summary>
        internal static string Frames {
            get {
                return ResourceManager.GetString("Frames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Increasing.
        /// </summary>
        internal static string Increasing {
            get {
                return ResourceManager.GetString("Increasing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Index max.
        /// </summary>
        internal static string IndexMax {
            get {
                return ResourceManager.GetString("IndexMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Index min.
        /// </summary>
        internal static string IndexMin {
            get {
                return ResourceManager.GetString("IndexMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Index type.
        /// </summary>
        internal static string IndexType {
            get {
                return ResourceManager.GetString("IndexType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Information.
        /// </summary>
        internal static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Information.
        /// </summary>
        internal static string InformationBlock {
            get {
                return ResourceManager.GetString("InformationBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Load data:.
        /// </summary>
        internal static string LoadData {
            get {
                return ResourceManager.GetString("LoadData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Load data ended.
        /// </summary>
        internal static string LoadDataEnded {
            get {
                return ResourceManager.GetString("LoadDataEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Load file.
        /// </summary>
        internal static string LoadFile {
            get {
                return ResourceManager.GetString("LoadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Load file ended.
        /// </summary>
        internal static string LoadFileEnded {
            get {
                return ResourceManager.GetString("LoadFileEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Loading information....
        /// </summary>
        internal static string LoadingInformation {
            get {
                return ResourceManager.GetString("LoadingInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Load logical file ingingoint ended.
        /// </summary>
        internal static string LoadLogicalFileEnded {
            get {
                return ResourceManager.GetString("LoadLogicalFileEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Load specification and create observation.
        /// </summary>
        internal static string LoadSpecificationAndCreateObservation {
            get {
                return ResourceManager.GetString("LoadSpecificationAndCreateObservation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Load specification and creation of observation ended.
        /// </summary>
        internal static string LoadSpecificationAndCreateObservationEnded {
            get {
                return ResourceManager.GetString("LoadSpecificationAndCreateObservationEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Logging.
        /// </summary>
        internal static string Logging {
            get {
                return ResourceManager.GetString("Logging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Logging system.
        /// </summary>
        internal static string LoggingSystem {
            get {
                return ResourceManager.GetString("LoggingSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Long name.
        /// </summary>
        internal static string LongName {
            get {
                return ResourceManager.GetString("LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mark.
        /// </summary>
        internal static string Mark {
            get {
                return ResourceManager.GetString("Mark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Messages.
        /// </summary>
        internal static string Messages {
            get {
                return ResourceManager.GetString("Messages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Name.
        /// </summary>
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Non-monotone depths.
        /// </summary>
        internal static string NonMonotoneDepths {
            get {
                return ResourceManager.GetString("NonMonotoneDepths", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Non-standard.
        /// </summary>
        internal static string NonStandard {
            get {
                return ResourceManager.GetString("NonStandard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Not data for load.
        /// </summary>
        internal static string NotDataForLoad {
            get {
                return ResourceManager.GetString("NotDataForLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Data in this file in non-standart format. Impossible to load data for not loaded Frames..
        /// </summary>
        internal static string NotLoadableCanals {
            get {
                return ResourceManager.GetString("NotLoadableCanals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на NullDepthCount.
        /// </summary>
        internal static string NullDepthCount {
            get {
                return ResourceManager.GetString("NullDepthCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Created observation..
        /// </summary>
        internal static string ObservationCreated {
            get {
                return ResourceManager.GetString("ObservationCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Origin.
        /// </summary>
        internal static string ORIGIN {
            get {
                return ResourceManager.GetString("ORIGIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Run.
        /// </summary>
        internal static string Parameter {
            get {
                return ResourceManager.GetString("Parameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Parameters.
        /// </summary>
        internal static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Properties.
        /// </summary>
        internal static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Radial Drift.
        /// </summary>
        internal static string RadialDrift {
            get {
                return ResourceManager.GetString("RadialDrift", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Read file:.
        /// </summary>
        internal static string ReadFile {
            get {
                return ResourceManager.GetString("ReadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Loading cancelled.
        /// </summary>
        internal static string ReadFileCanceled {
            get {
                return ResourceManager.GetString("ReadFileCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Reding file ended. 
        /// </summary>
        internal static string ReadFileEnded {
            get {
                return ResourceManager.GetString("ReadFileEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Read logical records:.
        /// </summary>
        internal static string ReadLogicalRecords {
            get {
                return ResourceManager.GetString("ReadLogicalRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Read logical records ended.
        /// </summary>
        internal static string ReadLogicalRecordsEnded {
            get {
                return ResourceManager.GetString("ReadLogicalRecordsEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Remote.
        /// </summary>
        internal static string Remote {
            get {
                return ResourceManager.GetString("Remote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Representation code.
        /// </summary>
        internal static string RepresentationCode {
            get {
                return ResourceManager.GetString("RepresentationCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Rig.
        /// </summary>
        internal static string Rig {
            get {
                return ResourceManager.GetString("Rig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sample count greater than 1.
        /// </summary>
        internal static string SampleCountGreaterThan1 {
            get {
                return ResourceManager.GetString("SampleCountGreaterThan1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Selecting canals:.
        /// </summary>
        internal static string SelectingCanals {
            get {
                return ResourceManager.GetString("SelectingCanals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Spacing.
        /// </summary>
        internal static string Spacing {
            get {
                return ResourceManager.GetString("Spacing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Start loading logical file.
        /// </summary>
        internal static string StartLoadLogicalFile {
            get {
                return ResourceManager.GetString("StartLoadLogicalFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Static data.
        /// </summary>
        internal static string StaticData {
            get {
                return ResourceManager.GetString("StaticData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sampling rate.
        /// </summary>
        internal static string step {
            get {
                return ResourceManager.GetString("step", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sampling rate from {0} to {1}.
        /// </summary>
        internal static string stepFrom {
            get {
                return ResourceManager.GetString("stepFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Text.
        /// </summary>
        internal static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Time.
        /// </summary>
        internal static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Tools.
        /// </summary>
        internal static string Tools {
            get {
                return ResourceManager.GetString("Tools", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Type.
        /// </summary>
        internal static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Type interval.
        /// </summary>
        internal static string TypeInterval {
            get {
                return ResourceManager.GetString("TypeInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Undefine.
        /// </summary>
        internal static string Undefine {
            get {
                return ResourceManager.GetString("Undefine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Units.
        /// </summary>
        internal static string Units {
            get {
                return ResourceManager.GetString("Units", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Up.
        /// </summary>
        internal static string Up {
            get {
                return ResourceManager.GetString("Up", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Value.
        /// </summary>
        internal static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Vertical Depth.
        /// </summary>
        internal static string VerticalDepth {
            get {
                return ResourceManager.GetString("VerticalDepth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Well.
        /// </summary>
        internal static string Well {
            get {
                return ResourceManager.GetString("Well", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Zones.
        /// </summary>
        internal static string Zones {
            get {
                return ResourceManager.GetString("Zones", resourceCulture);
            }
        }
    }
}
