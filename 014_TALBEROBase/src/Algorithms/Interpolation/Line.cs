using System;
using System.Windows;

namespace TALBERO.Base.Algorithms.Interpolation
{
    /// <summary>
    /// Представляет прямую в декартовой правой системе координат.
    /// y = linearCoefficient * x + additiveCoefficient
    /// или
    /// linearCoefficient * x - y + additiveCoefficient = 0
    /// </summary>
    /// <remarks>Уравнение прямой в общем виде:
    /// linearCoefficient * x + additiveCoefficient * y + freeTerm = 0.
    /// Уравнение с угловым коэффициентом:
    /// y = linearCoefficient * x + additiveCoefficient.</remarks>
    public class Line
    {
        private double linearCoefficient;
        private double additiveCoefficient;

        /// <summary>
        /// Both coefficients stay 0, so GetY returns 0 for any x.
        /// </summary>
        public Line() { }

        /// <summary>
        /// Инициализирует новый экземпляр класса с заданными
        /// угловым коэффициентом и коэффициентом сдвига вдоль оси ординат.
        /// </summary>
        /// <param name="linearCoefficient">Коэффициент наклона линии по оси X.</param>
        /// <param name="additiveCoefficient">Коэффициент сдвига линии вдоль оси Y.</param>
        public Line(double linearCoefficient, double additiveCoefficient)
        {
            this.linearCoefficient = linearCoefficient;
            this.additiveCoefficient = additiveCoefficient;
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса с координатами двух точек прямой.
        /// </summary>
        /// <param name="pt1">Одна точка на прямой.</param>
        /// <param name="pt2">Вторая точка на прямой.</param>
        public Line(Point pt1, Point pt2)
            : this(pt1.X, pt1.Y, pt2.X, pt2.Y) { }

        /// <summary>
        /// Инициализирует новый экземпляр класса с координатами двух точек прямой.
        /// </summary>
        /// <param name="x1">Координата х первой точки.</param>
        /// <param name="y1">Координата y первой точки.</param>
        /// <param name="x2">Координата х второй точки.</param>
        /// <param name="y2">Координата y второй точки.</param>
        public Line(double x1, double y1, double x2, double y2)
        {
            // Equal x means a vertical line, which has no y = kx + b form and would divide by
            // zero.
            if (x1 == x2) throw new ArgumentException("X-coordinate is equal", "x1");
            // Example: (1, 2) and (3, 6) give slope 2 and intercept 2 - 2·1 = 0, so GetY(2) = 4.
            linearCoefficient = (y2 - y1) / (x2 - x1);
            // Same value as y1 - slope·x1, computed without reusing the slope.
            additiveCoefficient = y1 - (y2 - y1) * x1 / (x2 - x1);
        }

        /// <summary>
        /// Возвращает координату у по переданной координате x.
        /// </summary>
        /// <param name="x">Координата x.</param>
        /// <returns></returns>
        public double GetY(double x)
        {
            return linearCoefficient * x + additiveCoefficient;
        }
    }
}
