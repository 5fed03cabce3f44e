using System;
using System.Xml.Serialization;
using TALBERO.Base.Algorithms;
using TALBERO.Base.Units;

namespace TALBERO.Data {
    /// <summary>
    /// Волновой сигнал
    /// </summary>
    [Serializable]
    public class WaveSignal : Canal2DKind {

        /// <summary>
        /// Создает канал Волновой сигнал
        /// </summary>
        public WaveSignal() {
            Delay = 0;
            // These are in microseconds, so sample n maps to 2n µs.
            Sample =2;
        }

        /// <summary>
        /// Единицы измерения отсчетов для волнового сигнала
        /// </summary>
        public override UnitBase Units {
            get {
                return TimeUnits.Microsecond;
            }
        }

        /// <summary>
        /// Возвращает строковое представление канала
        /// </summary>
        /// <returns>Строковое представление канала</returns>
        public override string ToString() {
            // The display text is localized and comes from the resource file.
            return DataResources.WaveSignal;
        }
    }
}
