using System.Xml.Serialization;
using TALBERO.Base.Units;

namespace TALBERO.Data {
    /// <summary>
    /// Дефектограмма
    /// </summary>
    public class Defectogram : Canal2DKind {

        /// <summary>
        /// Создает канал Дефектограмма
        /// </summary>
        public Defectogram() {
            // These defaults are in milliseconds; for example, sample 2 maps to 2 * 5 + 10 = 20
            // ms.
            Delay = 10;
            Sample = 5;
        }

        /// <summary>
        /// Единицы измерения отсчетов для дефектограммы
        /// </summary>
        public override UnitBase Units {
            get {
                return TimeUnits.Millisecond;
            }
        }
    }
}
