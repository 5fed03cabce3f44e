using System;
using System.Xml.Serialization;
using TALBERO.Base;
using TALBERO.Base.Algorithms;
using TALBERO.Base.Units;

namespace TALBERO.Data {
    /// <summary>
    /// Вид кривой
    /// </summary>
    [Serializable]
    public abstract class CanalKind : NotificationObject {
    }

    /// <summary>
    /// Вид одномерного канала
    /// </summary>
    [Serializable]
    public abstract class Canal1DKind : CanalKind {
    }

    /// <summary>
    /// Вид двумерного канала
    /// </summary>
    [Serializable]
    public abstract class Canal2DKind : CanalKind {
        /// <summary>
        /// Единицы измерения канала
        /// </summary>
        [XmlIgnore]
        public abstract UnitBase Units { get; }

        /// <summary>
        /// Задержка
        /// </summary>
        public double Delay {
            get {
                return delay;
            }
            set {
                if(delay != value) {
                    delay = value;

                    RaisePropertyChanged(() => Delay);
                }
            }
        }

        /// <summary>
        /// Отсчет
        /// </summary>
        public double Sample {
            get {
                return sample;
            }
            set {
                if(sample != value) {
                    sample = value;

                    RaisePropertyChanged(() => Sample);
                }
            }
        }

        /// <summary>
        /// Переводит номер элемента массива в значение
        /// канала 2D типа
        /// </summary>
        /// <returns>Значение канала 2D типа со смещением sampleNumber</returns>
        public double SampleToValue(int sampleNumber) {
            // For example, with Sample 5 and Delay 10, sample number 3 maps to 3 * 5 + 10 = 25.
            return sampleNumber * Sample + Delay;
        }

        /// <summary>
        /// Переводит значение канала 2D типа в индекс массива
        /// </summary>
        /// <returns> Номер элемента массива значения канала 2D типа</returns>
        public int ValueToSample(double value, int sampleCount) {
            // A value within 0.001 of the end of the range maps to the last index, not to
            // sampleCount. For example, with Sample 2, Delay 0 and 100 samples, 200 gives 99.
            if(Math.Abs(SampleToValue(sampleCount) - value) < 0.001) {
                return sampleCount - 1;
            }

            // The result is floored, so values between two samples go to the lower one. Values
            // below Delay give negative indexes, and there is no upper bound check.
            return Convert.ToInt32(Math.Floor((value - Delay) / Sample));
        }

        /// <summary>
        /// Копирование вида канала
        /// </summary>
        public Canal2DKind Clone() {
            // The subtype must have a constructor that CreateInstance can call; its default Delay
            // and Sample are then overwritten.
            Canal2DKind result = GetType().CreateInstance() as Canal2DKind;

            result.Delay = Delay;
            result.Sample = Sample;

            return result;
        }

        /// <summary>
        /// Определяет равенство двумерных каналов
        /// </summary>
        /// <param name="obj">Тестируемый объект</param>
        /// <returns>
        /// true, если экземпляр равен obj, 
        /// в противном случае - false
        /// </returns>
        public override bool Equals(Object obj) {
            if(obj == null) {
                return false;
            }

            // Kinds of different subtypes are never equal, even with the same Delay and Sample.
            if(obj.GetType() != GetType()) {
                return false;
            }

            Canal2DKind obj2DCanalType = obj as Canal2DKind;

            return
                obj2DCanalType.Delay == Delay &&
                obj2DCanalType.Sample == Sample;
        }

        /// <summary>
        /// Функция получения хэш-кода
        /// </summary>
        /// <returns>Хэш-код данного экземпляра</returns>
        public override int GetHashCode() {
            // Equal kinds have equal Delay and Sample, so their hash codes match.
            return Delay.GetHashCode() & Sample.GetHashCode();
        }

        // Private fields

        /// <summary>
        /// Задержка
        /// </summary>
        private double delay;

        /// <summary>
        /// Отсчет
        /// </summary>
        private double sample = 1;
    }
}
