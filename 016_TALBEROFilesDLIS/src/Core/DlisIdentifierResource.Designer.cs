namespace TALBERO.Files.DLIS.Core {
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
    internal class DlisIdentifierResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DlisIdentifierResource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TALBERO.Files.DLIS.Core.DlisIdentifierResource", typeof(DlisIdentifierResource).Assembly);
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
        
        internal static string ANGULARDRIFT {
            get {
                return ResourceManager.GetString("ANGULARDRIFT", resourceCulture);
            }
        }

        internal static string AXIS {
            get {
                return ResourceManager.GetString("AXIS", resourceCulture);
            }
        }

        internal static string AXISID {
            get {
                return ResourceManager.GetString("AXISID", resourceCulture);
            }
        }

        internal static string BOREHOLEDRIFT {
            get {
                return ResourceManager.GetString("BOREHOLEDRIFT", resourceCulture);
            }
        }

        internal static string CHANNEL {
            get {
                return ResourceManager.GetString("CHANNEL", resourceCulture);
            }
        }

        internal static string CHANNELS {
            get {
                return ResourceManager.GetString("CHANNELS", resourceCulture);
            }
        }

        internal static string COMMENT {
            get {
                return ResourceManager.GetString("COMMENT", resourceCulture);
            }
        }

        internal static string COMPANY {
            get {
                return ResourceManager.GetString("COMPANY", resourceCulture);
            }
        }

        internal static string COORDINATES {
            get {
                return ResourceManager.GetString("COORDINATES", resourceCulture);
            }
        }

        internal static string CREATIONTIME {
            get {
                return ResourceManager.GetString("CREATIONTIME", resourceCulture);
            }
        }

        internal static string DECREASING {
            get {
                return ResourceManager.GetString("DECREASING", resourceCulture);
            }
        }

        internal static string deg {
            get {
                return ResourceManager.GetString("deg", resourceCulture);
            }
        }

        internal static string DESCENTNUMBER {
            get {
                return ResourceManager.GetString("DESCENTNUMBER", resourceCulture);
            }
        }

        internal static string DESCRIPTION {
            get {
                return ResourceManager.GetString("DESCRIPTION", resourceCulture);
            }
        }

        internal static string DIMENSION {
            get {
                return ResourceManager.GetString("DIMENSION", resourceCulture);
            }
        }

        internal static string DIRECTION {
            get {
                return ResourceManager.GetString("DIRECTION", resourceCulture);
            }
        }

        internal static string DOMAIN {
            get {
                return ResourceManager.GetString("DOMAIN", resourceCulture);
            }
        }

        internal static string ELEMENTLIMIT {
            get {
                return ResourceManager.GetString("ELEMENTLIMIT", resourceCulture);
            }
        }

        internal static string ENCRYPTED {
            get {
                return ResourceManager.GetString("ENCRYPTED", resourceCulture);
            }
        }

        internal static string EQUIPMENT {
            get {
                return ResourceManager.GetString("EQUIPMENT", resourceCulture);
            }
        }

        internal static string FIELDNAME {
            get {
                return ResourceManager.GetString("FIELDNAME", resourceCulture);
            }
        }

        internal static string FILEHEADER {
            get {
                return ResourceManager.GetString("FILEHEADER", resourceCulture);
            }
        }

        internal static string FILEID {
            get {
                return ResourceManager.GetString("FILEID", resourceCulture);
            }
        }

        internal static string FILENUMBER {
            get {
                return ResourceManager.GetString("FILENUMBER", resourceCulture);
            }
        }

        internal static string FILESETNAME {
            get {
                return ResourceManager.GetString("FILESETNAME", resourceCulture);
            }
        }

        internal static string FILESETNUMBER {
            get {
                return ResourceManager.GetString("FILESETNUMBER", resourceCulture);
            }
        }

        internal static string FILETYPE {
            get {
                return ResourceManager.GetString("FILETYPE", resourceCulture);
            }
        }

        internal static string FRAME {
            get {
                return ResourceManager.GetString("FRAME", resourceCulture);
            }
        }

        internal static string GENERIC_NAME {
            get {
                return ResourceManager.GetString("GENERIC_NAME", resourceCulture);
            }
        }

        internal static string GENERICNAME {
            get {
                return ResourceManager.GetString("GENERICNAME", resourceCulture);
            }
        }

        internal static string GMT {
            get {
                return ResourceManager.GetString("GMT", resourceCulture);
            }
        }

        internal static string HEIGHT {
            get {
                return ResourceManager.GetString("HEIGHT", resourceCulture);
            }
        }

        internal static string HOLESIZE {
            get {
                return ResourceManager.GetString("HOLESIZE", resourceCulture);
            }
        }

        internal static string ID {
            get {
                return ResourceManager.GetString("ID", resourceCulture);
            }
        }

        internal static string INCREASING {
            get {
                return ResourceManager.GetString("INCREASING", resourceCulture);
            }
        }

        internal static string INDEX {
            get {
                return ResourceManager.GetString("INDEX", resourceCulture);
            }
        }

        internal static string INDEXMAX {
            get {
                return ResourceManager.GetString("INDEXMAX", resourceCulture);
            }
        }

        internal static string INDEXMIN {
            get {
                return ResourceManager.GetString("INDEXMIN", resourceCulture);
            }
        }

        internal static string INDEXTYPE {
            get {
                return ResourceManager.GetString("INDEXTYPE", resourceCulture);
            }
        }

        internal static string LDS {
            get {
                return ResourceManager.GetString("LDS", resourceCulture);
            }
        }

        internal static string LENGTH {
            get {
                return ResourceManager.GetString("LENGTH", resourceCulture);
            }
        }

        internal static string LOCATION {
            get {
                return ResourceManager.GetString("LOCATION", resourceCulture);
            }
        }

        internal static string LoggingSystem {
            get {
                return ResourceManager.GetString("LoggingSystem", resourceCulture);
            }
        }

        internal static string LONGNAME {
            get {
                return ResourceManager.GetString("LONGNAME", resourceCulture);
            }
        }

        internal static string LS {
            get {
                return ResourceManager.GetString("LS", resourceCulture);
            }
        }

        internal static string m {
            get {
                return ResourceManager.GetString("m", resourceCulture);
            }
        }

        internal static string MAXIMUM {
            get {
                return ResourceManager.GetString("MAXIMUM", resourceCulture);
            }
        }

        internal static string MAXIMUMDIAMETR {
            get {
                return ResourceManager.GetString("MAXIMUMDIAMETR", resourceCulture);
            }
        }

        internal static string MESSAGE {
            get {
                return ResourceManager.GetString("MESSAGE", resourceCulture);
            }
        }

        internal static string MINIMUM {
            get {
                return ResourceManager.GetString("MINIMUM", resourceCulture);
            }
        }

        internal static string MINIMUMDIAMETR {
            get {
                return ResourceManager.GetString("MINIMUMDIAMETR", resourceCulture);
            }
        }

        internal static string NAME {
            get {
                return ResourceManager.GetString("NAME", resourceCulture);
            }
        }

        internal static string NAMESPACENAME {
            get {
                return ResourceManager.GetString("NAMESPACENAME", resourceCulture);
            }
        }

        internal static string NAMESPACEVERSION {
            get {
                return ResourceManager.GetString("NAMESPACEVERSION", resourceCulture);
            }
        }

        internal static string NONSTANDARD {
            get {
                return ResourceManager.GetString("NONSTANDARD", resourceCulture);
            }
        }

        internal static string OFF {
            get {
                return ResourceManager.GetString("OFF", resourceCulture);
            }
        }

        internal static string ON {
            get {
                return ResourceManager.GetString("ON", resourceCulture);
            }
        }

        internal static string ORDERNUMBER {
            get {
                return ResourceManager.GetString("ORDERNUMBER", resourceCulture);
            }
        }

        internal static string ORIGIN {
            get {
                return ResourceManager.GetString("ORIGIN", resourceCulture);
            }
        }

        internal static string PARAMETER {
            get {
                return ResourceManager.GetString("PARAMETER", resourceCulture);
            }
        }

        internal static string PARAMETERS {
            get {
                return ResourceManager.GetString("PARAMETERS", resourceCulture);
            }
        }

        internal static string PARTS {
            get {
                return ResourceManager.GetString("PARTS", resourceCulture);
            }
        }

        internal static string PRESSURE {
            get {
                return ResourceManager.GetString("PRESSURE", resourceCulture);
            }
        }

        internal static string PRODUCERCODE {
            get {
                return ResourceManager.GetString("PRODUCERCODE", resourceCulture);
            }
        }

        internal static string PRODUCERNAME {
            get {
                return ResourceManager.GetString("PRODUCERNAME", resourceCulture);
            }
        }

        internal static string PRODUCT {
            get {
                return ResourceManager.GetString("PRODUCT", resourceCulture);
            }
        }

        internal static string PROGRAMS {
            get {
                return ResourceManager.GetString("PROGRAMS", resourceCulture);
            }
        }

        internal static string PROPERTIES {
            get {
                return ResourceManager.GetString("PROPERTIES", resourceCulture);
            }
        }

        internal static string RADIALDRIFT {
            get {
                return ResourceManager.GetString("RADIALDRIFT", resourceCulture);
            }
        }

        internal static string RECORD {
            get {
                return ResourceManager.GetString("RECORD", resourceCulture);
            }
        }

        internal static string Remote {
            get {
                return ResourceManager.GetString("Remote", resourceCulture);
            }
        }

        internal static string REPRESENTATIONCODE {
            get {
                return ResourceManager.GetString("REPRESENTATIONCODE", resourceCulture);
            }
        }

        internal static string Rig {
            get {
                return ResourceManager.GetString("Rig", resourceCulture);
            }
        }

        internal static string RUNNUMBER {
            get {
                return ResourceManager.GetString("RUNNUMBER", resourceCulture);
            }
        }

        internal static string SEQUENCENUMBER {
            get {
                return ResourceManager.GetString("SEQUENCENUMBER", resourceCulture);
            }
        }

        internal static string SERIALNUMBER {
            get {
                return ResourceManager.GetString("SERIALNUMBER", resourceCulture);
            }
        }

        internal static string SPACING {
            get {
                return ResourceManager.GetString("SPACING", resourceCulture);
            }
        }

        internal static string STATUS {
            get {
                return ResourceManager.GetString("STATUS", resourceCulture);
            }
        }

        internal static string TEMPERATURE {
            get {
                return ResourceManager.GetString("TEMPERATURE", resourceCulture);
            }
        }

        internal static string TEXT {
            get {
                return ResourceManager.GetString("TEXT", resourceCulture);
            }
        }

        internal static string TIME {
            get {
                return ResourceManager.GetString("TIME", resourceCulture);
            }
        }

        internal static string TOOL {
            get {
                return ResourceManager.GetString("TOOL", resourceCulture);
            }
        }

        internal static string TRADEMARKNAME {
            get {
                return ResourceManager.GetString("TRADEMARKNAME", resourceCulture);
            }
        }

        internal static string TYPE {
            get {
                return ResourceManager.GetString("TYPE", resourceCulture);
            }
        }

        internal static string UNITS {
            get {
                return ResourceManager.GetString("UNITS", resourceCulture);
            }
        }

        internal static string VALUE {
            get {
                return ResourceManager.GetString("VALUE", resourceCulture);
            }
        }

        internal static string VALUES {
            get {
                return ResourceManager.GetString("VALUES", resourceCulture);
            }
        }

        internal static string VERSION {
            get {
                return ResourceManager.GetString("VERSION", resourceCulture);
            }
        }

        internal static string VERTICALDEPTH {
            get {
                return ResourceManager.GetString("VERTICALDEPTH", resourceCulture);
            }
        }

        internal static string VOLUME {
            get {
                return ResourceManager.GetString("VOLUME", resourceCulture);
            }
        }

        internal static string WEIGHT {
            get {
                return ResourceManager.GetString("WEIGHT", resourceCulture);
            }
        }

        internal static string Well {
            get {
                return ResourceManager.GetString("Well", resourceCulture);
            }
        }

        internal static string WELLID {
            get {
                return ResourceManager.GetString("WELLID", resourceCulture);
            }
        }

        internal static string WELLNAME {
            get {
                return ResourceManager.GetString("WELLNAME", resourceCulture);
            }
        }

        internal static string ZONE {
            get {
                return ResourceManager.GetString("ZONE", resourceCulture);
            }
        }
    }
}
