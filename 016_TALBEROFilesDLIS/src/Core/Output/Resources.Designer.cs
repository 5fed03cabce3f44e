namespace TALBERO.Files.DLIS.Core.Output {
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
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Содержит кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TALBERO.Files.DLIS.Core.Output.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to DEFINING-ORIGIN .
        /// </summary>
        internal static string DEFINING_ORIGIN {
            get {
                return ResourceManager.GetString("DEFINING_ORIGIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FIELD-NAME .
        /// </summary>
        internal static string FIELDNAME {
            get {
                return ResourceManager.GetString("FIELDNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FILE-HEADER .
        /// </summary>
        internal static string FILEHEADER {
            get {
                return ResourceManager.GetString("FILEHEADER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FILE-ID .
        /// </summary>
        internal static string FILEID {
            get {
                return ResourceManager.GetString("FILEID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FILE-SET-NAME .
        /// </summary>
        internal static string FILESETNAME {
            get {
                return ResourceManager.GetString("FILESETNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FILE-TYPE .
        /// </summary>
        internal static string FILETYPE {
            get {
                return ResourceManager.GetString("FILETYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  ID .
        /// </summary>
        internal static string ID {
            get {
                return ResourceManager.GetString("ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  ORIGIN.
        /// </summary>
        internal static string ORIGIN {
            get {
                return ResourceManager.GetString("ORIGIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PRODUCER-NAME .
        /// </summary>
        internal static string PRODUCERNAME {
            get {
                return ResourceManager.GetString("PRODUCERNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PRODUCER-NAME .
        /// </summary>
        internal static string PRODUCT {
            get {
                return ResourceManager.GetString("PRODUCT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PROGRAMS .
        /// </summary>
        internal static string PROGRAMS {
            get {
                return ResourceManager.GetString("PROGRAMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to                 .. SEQUENCE-NUMBER .
        /// </summary>
        internal static string SequenceNumber {
            get {
                return ResourceManager.GetString("SequenceNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to   .
        /// </summary>
        internal static string Space {
            get {
                return ResourceManager.GetString("Space", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MAX-RECORD-LENGTH .
        /// </summary>
        internal static string SulMaxRecordLength {
            get {
                return ResourceManager.GetString("SulMaxRecordLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SEQUENCE-NUMBER .
        /// </summary>
        internal static string SulSequenceNumber {
            get {
                return ResourceManager.GetString("SulSequenceNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SET-IDENTIFIER .
        /// </summary>
        internal static string SulSetIdentifier {
            get {
                return ResourceManager.GetString("SulSetIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to STORAGE-UNIT-STRUCTURE .
        /// </summary>
        internal static string SulStorageUnitStructure {
            get {
                return ResourceManager.GetString("SulStorageUnitStructure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VERSION .
        /// </summary>
        internal static string SulVersion {
            get {
                return ResourceManager.GetString("SulVersion", resourceCulture);
            }
        }
    }
}
