using System;
using System.Collections.Generic;
using TALBERO.Base;

namespace TALBERO.Data
{
    /// <summary>
    /// One-dimensional depth channel: one double value per depth in the depth set.
    /// </summary>
    [Serializable]
    public class Curve : Channel
    {
        public Curve() { }

        /// <summary>
        /// Initializes a new instance of Curve class.
        /// </summary>
        /// <param name="name">Curve name.</param>
        /// <param name="depthSet">Curve measurement depths.</param>
        /// <param name="values">Curve values.</param>
        /// <exception cref="System.ArgumentNullException">name is null.</exception>
        /// <exception cref="System.ArgumentNullException">depthSet is null.</exception>
        /// <exception cref="System.ArgumentNullException">values is null.</exception>        
        public Curve(string name, DepthCollection depthSet, CurveValues values)
            : base(name, depthSet, values) { }

        public override string ToString()
        {
            return this.Name + " (Curve)";
        }

        /// <summary>
        /// Only a null or one-dimensional kind is accepted; any other kind throws
        /// ArgumentException.
        /// </summary>
        protected internal override void SetCanalKind(CanalKind value)
        {
            if (value == null || value is Canal1DKind)
            {
                base.SetCanalKind(value);
            }
            else
            {
                throw new ArgumentException("Canal kind is not a 1D " + value.ToString());
            }
        }

        /// <summary>
        /// Gets a curve value set.
        /// </summary>
        public CurveValues ValueSet
        {
            // Null when the values are not a CurveValues instance.
            get { return this.Values as CurveValues; }
        }

        /// <summary>
        /// Returns curve value at specified index.
        /// </summary>
        /// <param name="depthIndex">Index of depth in curve depth list.</param>
        /// <returns>Curve value at the specified depth index.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">depthIndex is less than zero or greater than or equal to curve depth count.</exception>
        public double GetValue(int depthIndex)
        {
            return this.ValueSet[depthIndex];
        }

        /// <summary>
        /// Returns all curve values.
        /// </summary>
        /// <returns>IEnumerable&lt;double&gt;</returns>
        public IEnumerable<double> GetValuesByDepth()
        {
            return this.ValueSet.GetValueSet();
        }

        /// <summary>
        /// Returns the value of linear interpolation in value at specified depth.
        /// </summary>
        /// <param name="depth">Depth value.</param>
        /// <returns>The interpolated curve value at specified depth.</returns>
        /// <exception cref="System.ArgumentNullException">depth is null.</exception>
        /// <remarks>
        ///  If the depth is outside the measured depth interval,
        ///  returns double.NaN.
        /// </remarks>
        public double GetInterpolateValueAtDepth(Depth depth)
        {
            // Depths outside the measured interval give NaN instead of extrapolating.
            if (DepthInterval.Include(depth))
            {
                int depthIndex = FindTopDepthIndex(depth);

                // An exact depth match returns the stored value, so the next index is never read
                // for the last depth.
                if (this.DepthSet[depthIndex] == depth)
                {
                    return this.GetValue(depthIndex);
                }

                double topValue = this.GetValue(depthIndex);
                double bottomValue = this.GetValue(depthIndex + 1);

                // A NaN at either neighbouring depth gives NaN rather than a partly interpolated
                // value.
                if (double.IsNaN(topValue) || double.IsNaN(bottomValue))
                {
                    return double.NaN;
                }

                TALBERO.Base.Algorithms.Interpolation.Line line;
                Depth depthTop = DepthSet[depthIndex];

                // Straight line through the two neighbouring samples in meters, e.g. 10 at 100 m
                // and 20 at 102 m give 15 at 101 m.
                line = new TALBERO.Base.Algorithms.Interpolation.Line(
                    new System.Windows.Point(depthTop.Meter, topValue),
                    new System.Windows.Point(DepthSet[depthIndex + 1].Meter, bottomValue));

                return line.GetY(depth.Meter);
            }

            return double.NaN;
        }
    }
}
