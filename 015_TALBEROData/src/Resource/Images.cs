using System.Windows;

namespace TALBERO.Data.Resource {
    /// <summary>
    /// Стандартные ключи ресурсов модуля данных исследований
    /// </summary>
    public static class Images {
        /// <summary>
        /// Ключ конвертера доменных объектов в свойства изображения
        /// </summary>
        public static ComponentResourceKey DataDomainObjectToImageConverter {
            // The id string must match the key used in the module's resource dictionary.
            get {
                // A new key is built on every read; keys made from the same type and id refer to
                // the same resource.
                return new ComponentResourceKey(typeof(Images),
                    "DataDomainObjectToImageConverter");
            }
        }

        /// <summary>
        /// Ключ изображения элемента наблюдения
        /// </summary>
        public static ComponentResourceKey ObservationItem {
            get {
                return new ComponentResourceKey(typeof(Images),
                    "ObservationItem");
            }
        }

        /// <summary>
        /// Ключ изображения 1D канала
        /// </summary>
        public static ComponentResourceKey CanalItem {
            get {
                return new ComponentResourceKey(typeof(Images),
                    "CanalItem");
            }
        }

        /// <summary>
        /// Ключ изображения 2D канала
        /// </summary>
        public static ComponentResourceKey Canal2DItem {
            get {
                return new ComponentResourceKey(typeof(Images),
                    "Canal2DItem");
            }
        }

        /// <summary>
        /// Ключ Style из справочника ресурсов, 
        /// описывающего изображение источника канала
        /// </summary>
        public static ComponentResourceKey CanalItemSource {
            get {
                return new ComponentResourceKey(typeof(Images),
                    "CanalItemSource");
            }
        }

        /// <summary>
        /// Ключ Style из справочника ресурсов, 
        /// описывающего изображение источника 2D канала
        /// </summary>
        public static ComponentResourceKey Canal2DItemSource {
            get {
                return new ComponentResourceKey(typeof(Images),
                    "Canal2DItemSource");
            }
        }

        /// <summary>
        /// Ключ Style из справочника ресурсов, 
        /// описывающего изображение значка, определяющего
        /// размерность канала наблюдения
        /// </summary>
        public static ComponentResourceKey CanalIconByDimensionStyle {
            get {
                return new ComponentResourceKey(typeof(Images),
                    "CanalIconByDimensionStyle");
            }
        }
    }
}
