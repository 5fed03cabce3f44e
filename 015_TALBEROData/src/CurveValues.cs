using System;
using TALBERO.Base;

namespace TALBERO.Data
{
    /// <summary>
    /// Object contains curve values
    /// </summary>
    /// <remarks>
    /// Represents 1D channel data unit in memory: one double value for each depth.
    /// </remarks>
    [Serializable]
    public class CurveValues : ChannelValues
    {
        public CurveValues()
        {
        }

        public CurveValues(DoubleArray values)
            : base(values)
        {
        }

        /// <summary>
        /// Adds the value to end of curve.
        /// </summary>
        public void Add(double value)
        {
            AddValue(value);
        }

        /// <summary>
        /// Gets the value at the depth index.
        /// </summary>
        public double this[long index]
        {
            get { return GetValue(index); }
        }
    }
}
