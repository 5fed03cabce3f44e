using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBERO.Base.Algorithms.Interpolation
{
    /// <summary>
    /// Интерполяция координаты по прямым, в зависимости от начальных и конечных координат.
    /// </summary>
    /// <remarks>Вначале все координаты считаются неопределенными, после чего через метод GetCoordinateValues
    /// определяет координаты и заполняет необходимые значения. Интерполяция подразумевает, что начальные и конечные точки
    /// определены. Для определения новых значений, игнорируются неопределенные значения на противоположных концах.</remarks>
    public class LineInterpolationNullable
    {
        private ReadOnlySortedCollection<double> xPoints;
        private IList<double?> yPoints;

        /// <summary>
        /// Инициализирует новый экземпляр класса Coordinate для заданных массивов начальных и конечных точек.
        /// </summary>
        /// <param name="xSourcePoints">Координаты точек по оси ординат.</param>
        /// <param name="ySourcePoints">Координаты точек по оси абсцисс.</param>
        public LineInterpolationNullable(ReadOnlySortedCollection<double> xSourcePoints, IList<double?> ySourcePoints)
        {
            if (xSourcePoints == null) throw new ArgumentNullException("xSourcePoints");
            if (ySourcePoints == null) throw new ArgumentNullException("ySourcePoints");
            if (xSourcePoints.Count != ySourcePoints.Count) throw new ArgumentException("xSourcePoints.Count != ySourcePoints.Count", "ySourcePoints");
            xPoints = xSourcePoints;
            yPoints = ySourcePoints;
        }

        /// <summary>
        /// Определяет координаты для заданных точек и возвращает новый массив.
        /// </summary>
        /// <param name="newXPoints">Точки, значения координат которых необходимо определить.</param>
        /// <returns>Массив координат, определенный для новых точек.</returns>
        public double?[] GetValues(ReadOnlySortedCollection<double> newXPoints)
        {
            if (newXPoints == null) throw new ArgumentNullException("newXPoints");
            // Every result starts null. A new point gets a value only inside a segment whose two
            // end y values are both defined, or by exact match with the last x.
            var res = new double?[newXPoints.Count];
            res.Fill(null);
            int newIndex = 0, sourceIndex = 0;
            // One pass over both sorted sequences. Each segment covers [x_i, x_i+1), and points
            // left of the first x stay null. Example: x {0, 10}, y {0, 100}, new {5} gives 50.
            while (sourceIndex < xPoints.Count - 1)
            {
                while (newIndex < newXPoints.Count && newXPoints[newIndex] < xPoints[sourceIndex]) newIndex++;
                if (newIndex >= newXPoints.Count) break;
                if (yPoints[sourceIndex] != null)
                {
                    // Skips the segment when no new point falls within it. Two equal adjacent x
                    // values with defined y make Line throw ArgumentException.
                    if (yPoints[sourceIndex + 1] != null && xPoints[sourceIndex + 1] >= newXPoints[newIndex])
                    {
                        Line coordLine = new Line(xPoints[sourceIndex], (double)yPoints[sourceIndex],
                                                  xPoints[sourceIndex + 1], (double)yPoints[sourceIndex + 1]);
                        while (newIndex < newXPoints.Count && newXPoints[newIndex] < xPoints[sourceIndex + 1])
                        {
                            res[newIndex] = coordLine.GetY(newXPoints[newIndex]);
                            newIndex++;
                        }
                    }
                }
                sourceIndex++;
            };
            // No half-open segment covers the right end, so a point exactly at the last x takes
            // the last y, null included. Example: x {0, 10, 20}, y {0, null, 40}, new {5, 20}
            // gives {null, 40}.
            while (newIndex < newXPoints.Count && newXPoints[newIndex] < xPoints.Last()) newIndex++;
            if (newIndex < newXPoints.Count && newXPoints[newIndex] == xPoints.Last()) res[newIndex] = yPoints.Last();
            return res;
        }
    }
}
