using System;
using TALBERO.Base;
using TALBERO.Base.Algorithms;
using System.Collections.Generic;

namespace TALBERO.Data {
    /// <summary>
    /// 2D канал наблюдения
    /// </summary>
    [Serializable]
    public class Channel2D : Channel {
        /// <summary>
        /// Создаёт 2D канал наблюдения
        /// </summary>
        public Channel2D() {
        }

        /// <summary>
        /// Создаёт 2D канал наблюдения
        /// </summary>
        public Channel2D(
            string name, DepthCollection depthSet, Channel2DValues values,
            Canal2DKind canalType)
            : base(name, depthSet, values) {
            // This overload stores the kind in the field directly; the two-argument overload
            // leaves it unset.
            type = canalType;
        }

        /// <summary>
        /// Создаёт 2D канал наблюдения
        /// </summary>
        public Channel2D(string name, DepthCollection depthSet, Channel2DValues values)
            : base(name, depthSet, values) {
        }

        /// <summary>
        /// Возвращает количество отсчетов значений
        /// </summary>
        public int SampleCount {
            get {
                return ValueSet.SampleCount;
            }
        }

        /// <summary>
        /// Возвращает множество значений канала с данным отсчетом
        /// </summary>
        public Channel2DValues ValueSet {
            get {
                // This is null if the base values are not Channel2DValues, and then the members
                // below fail.
                return Values as Channel2DValues;
            }
        }

        /// <summary>
        /// Устанавливает вид канала
        /// </summary>
        /// <param name="value">Новый вариант вида</param>
        /// <exception cref="System.ArgumentException">
        /// Вид канала должен быть 2D.
        /// </exception>
        protected internal override void SetCanalKind(CanalKind value) {
            // Null is accepted and clears the kind; any one-dimensional kind is rejected.
            if(value == null || value is Canal2DKind) {
                base.SetCanalKind(value);

                return;
            }

            throw new ArgumentException(
                "Canal kind is not a 2D " + value.ToString());
        }

        /// <summary>
        /// Тестирует совпадение каналов
        /// </summary>
        /// <param name="canal">Тестируемый канал</param>
        /// <returns>True, если канал совпадает с экземпляром</returns>
        public override bool IsMatch(Channel canal) {
            if(!base.IsMatch(canal)) {
                return false;
            }

            Channel2D canal2D = canal as Channel2D;

            // Two-dimensional channels match only when the base rules hold and both have the same
            // number of samples per depth.
            return canal2D != null && SampleCount == canal2D.SampleCount;
        }

        /// <summary>
        /// Возвращает значение по глубине и с заданным отсчетом
        /// </summary>
        /// <param name="depthIndex">Глубина</param>
        /// <param name="sampleIndex">Отсчет</param>
        /// <returns>Значение по глубине и отсчету</returns>
        public double GetValue(int depthIndex, int sampleIndex) {
            return ValueSet.GetValue(depthIndex, sampleIndex);
        }

        /// <summary>
        /// Возвращает набор значений для данной глубины
        /// </summary>
        /// <param name="depthIndex">Глубина</param>
        /// <returns>Значения для данной глубины по всем отсчетам</returns>
        public double[] GetSamples(long depthIndex) {
            return ValueSet.GetSamples(depthIndex);
        }

        /// <summary>
        /// Возвращает набор значений для данной глубины
        /// </summary>
        /// <param name="depthIndex">Глубина</param>
        /// <param name="startSample">Стартовый отсчет</param>
        /// <param name="count">Количество точек отсчета</param>
        /// <returns>Значения для данной глубины по заданному отрезку отсчетов</returns>
        public double[] GetSamples(long depthIndex, long startSample, int count) {
            return ValueSet.GetSamples(depthIndex, startSample, count);
        }

        /// <summary>
        /// Возвращает набор значений с заданным отсчетом
        /// </summary>
        /// <param name="sampleIndex">Отсчет</param>
        public IEnumerable<double> GetValuesByDepth(int sampleIndex) {
            return ValueSet.GetValuesBySample(sampleIndex);
        }

        /// <summary>
        /// Возвращает набор отсчетов для наиболее близких глубин
        /// </summary>
        /// <param name="depth">Глубина</param>
        /// <returns>Значения с ближайших глубин</returns>
        public double[] GetNearestValuesAtDepth(Depth depth) {
            double[] result = new double[SampleCount];

            // Outside the depth interval, a full row of NaN of length SampleCount is returned
            // instead of an exception.
            if(!DepthInterval.Include(depth)) {
                result.Fill(Double.NaN);

                return result;
            }

            return GetSamples(FindNearestDepthIndex(depth));
        }

        /// <summary>
        /// Возвращает строковое представление канала
        /// </summary>
        /// <returns>Строковое представление 2D канала</returns>
        public override string ToString() {
            return Name + " (Channel 2D)";
        }

        /// <summary>
        /// Копирует атрибуты канала в новый канал
        /// </summary>
        /// <param name="destination">Новый канал с копией атрибутов</param>
        public override void CopyAttributes(Channel destination) {
            base.CopyAttributes(destination);

            (destination as Channel2D).Kind = Kind;
        }
    }
}
