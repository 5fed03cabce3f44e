/*
 * Gathers per-frame depths and sample arrays for one DLIS channel and turns them into TALBERO
 * Channel objects. Callers feed AddDepth and AddValues frame by frame, then call CreateCanals.
 * Depending on the concrete class, the result is a plain curve, a 2D channel, or an evolvent split
 * into several 2D channels. CreateCanals marks the object as disposed, so a later Dispose skips
 * CanalDisposing. EvolventDlisCanal keeps no samples itself: it forwards depths and slices each
 * frame's values into its Canal2DDlisCanal children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALBERO.Data;
using TALBERO.Base;
using TALBERO.Files.DLIS.Core;
using TALBERO.Base.Units;

namespace TALBERO.Files.DLIS.Import
{
    abstract class DlisCanal : IDisposable
    {
        protected CHANNL theFrameCanal;
        /// <summary>
        /// Internal so that EvolventDlisCanal can add depths straight into its child channels'
        /// sets.
        /// </summary>
        internal List<Depth> theDepthSet = new List<Depth>();
        protected DoubleArray canalValues = new DoubleArray();
        /// <summary>
        /// Number of values per depth sample, set by each subclass constructor.
        /// </summary>
        protected Int32 valueCount = 0;
        protected Boolean theDisposed = false;
        
        internal DlisCanal(CHANNL frameCanal)
        {
            this.theFrameCanal = frameCanal;
        }
        internal CHANNL FrameCanal
        {
            get
            {
                return theFrameCanal;
            }
        }
        public Int32 ValueCount
        {
            get
            {
                return this.valueCount;
            }
        }
        internal virtual void AddDepth(Depth depth)
        {
            this.theDepthSet.Add(depth);
        }
        internal virtual void AddValues(Double[] values)
        {
            this.canalValues.Add(values);
        }
        internal abstract IList<Channel> CreateCanals();
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// CanalDisposing runs only on an explicit Dispose of an instance not yet disposed; the
        /// finalizer passes false and never reaches it. theDisposed is set either way, so a second
        /// call does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (theDisposed == false)
            {
                if (disposing == true)
                {
                    CanalDisposing();
                }
            }
            theDisposed = true;
        }
        ~DlisCanal()
        {
            Dispose(false);
        }
        internal abstract void CanalDisposing();
    }

    class CurveDlisCanal : DlisCanal
    {
        private CurveValues curveValues;

        internal CurveDlisCanal(CHANNL frameCanal)
            : base(frameCanal)
        {
            this.valueCount = 1;
        }
        /// <summary>
        /// Needs at least two depths; otherwise it returns null and leaves the instance undisposed,
        /// and EvolventDlisCanal skips such nulls.
        /// </summary>
        internal override IList<Channel> CreateCanals()
        {
            if (this.theDepthSet.Count < 2)
            {
                return null;
            }
            this.theDisposed = true;
            Channel curve = null;
            // The values wrapper is built once from the accumulated values and reused if
            // CreateCanals is called again.
            if (this.curveValues == null)
            {
                this.curveValues = new CurveValues(this.canalValues);
            }
            curve = new Curve(this.theFrameCanal.Name, new DepthCollection(this.theDepthSet), this.curveValues);
            curve.Units = this.theFrameCanal.UNITS;
            curve.Description = this.theFrameCanal.Description;
            // The measurement point is set only when its units are given, and the unit symbol is
            // resolved through LengthUnits.
            if (!String.IsNullOrEmpty(this.theFrameCanal.MeasurementPointUnits))
            {
                curve.MeasurementPoint = new Depth(this.theFrameCanal.MeasurementPoint, LengthUnits.GetUnitBySymbol(this.theFrameCanal.MeasurementPointUnits));
            }

            IList<Channel> canals = new List<Channel>();
            canals.Add(curve);
            return canals;
        }
        internal override void CanalDisposing()
        {
            Object value = this.curveValues;
        }
    }
    class Canal2DDlisCanal : DlisCanal
    {
        private Channel2DValues canal2DValues;
        internal Canal2DDlisCanal(CHANNL frameCanal)
            : base(frameCanal)
        {
            // The width of each depth sample is the first dimension, so a channel with DIMENSION
            // [64] holds 64 values per depth.
            this.valueCount = frameCanal.DIMENSION[0];
        }
        internal Canal2DDlisCanal(CHANNL frameCanal, int count)
            : base(frameCanal)
        {
            this.valueCount = count;
        }
        internal override IList<Channel> CreateCanals()
        {
            if (this.theDepthSet.Count < 2)
            {
                return null;
            }
            this.theDisposed = true;
            Channel curve = null;
            if (this.canal2DValues == null)
            {
                // Channel2DValues receives the per-depth width together with all values
                // accumulated by AddValues.
                this.canal2DValues = new Channel2DValues(this.valueCount, this.canalValues);
            }
            // Uses the kind chosen for this CHANNL, for example by the import view model; a kind
            // that is not a Canal2DKind becomes null.
            Canal2DKind kind = this.theFrameCanal.CanalKind as Canal2DKind;
            curve = new Channel2D(this.theFrameCanal.Name, new DepthCollection(this.theDepthSet), this.canal2DValues,kind);
            curve.Units = this.theFrameCanal.UNITS;
            curve.Description = this.theFrameCanal.Description;
            if (!String.IsNullOrEmpty(this.theFrameCanal.MeasurementPointUnits))
            {
                curve.MeasurementPoint = new Depth(this.theFrameCanal.MeasurementPoint, LengthUnits.GetUnitBySymbol(this.theFrameCanal.MeasurementPointUnits));
            }

            IList<Channel> canals = new List<Channel>();
            canals.Add(curve);
            return canals;
        }
        internal override void CanalDisposing()
        {
            Object value = this.canal2DValues;
        }
    }
    #region Evolvent
    /// <summary>
    /// Splits a multi-dimensional channel into several 2D channels along the axis given by
    /// GetDegAxisIndex.
    /// </summary>
    class EvolventDlisCanal : DlisCanal
    {
        private IList<Canal2DDlisCanal> Canals = new List<Canal2DDlisCanal>();
        internal EvolventDlisCanal(CHANNL frameCanal)
            : base(frameCanal)
        {
            // valueCount is the product of all dimensions, with overflow checked: DIMENSION [4,
            // 100, 2] gives 800 values per frame. A negative dimension throws.
            int count = 1;
            int i = 0;
            for (i = 0; i < frameCanal.DIMENSION.Count; i++)
            {
                if (frameCanal.DIMENSION[i] < 0)
                {
                    throw new ArgumentOutOfRangeException("frameCanal", "Channel dimension must not be negative.");
                }
                count = checked(count * frameCanal.DIMENSION[i]);
            }
            this.valueCount = count;
            // One child is created per sub-channel reported by GetCanalCount, and each child holds
            // SubCanalValuesCount values per depth.
            int cCount = frameCanal.GetCanalCount();
            int vCount = frameCanal.SubCanalValuesCount();
            for (int n = 0; n < cCount; n++)
            {
                Canal2DDlisCanal canal = new Canal2DDlisCanal(frameCanal,vCount);
                Canals.Add(canal);
            }
        } 
        /// <summary>
        /// Depths go only into the children, so this instance's own depth set stays empty.
        /// </summary>
        internal override void AddDepth(Depth depth)
        {
            foreach (Canal2DDlisCanal curve in this.Canals)
            {
                curve.theDepthSet.Add(depth);
            }
        }
        /// <summary>
        /// Cuts one frame's flat values into per-child arrays. Dimensions before the axis give the
        /// azimuth count, dimensions after it give the platform count, and the axis itself gives
        /// the array length. With dims [4, 100, 2] and axis index 1, aziCount is 4 and
        /// platformCount is 2, giving eight arrays of 100; the first gets values[0], values[4],
        /// values[8] and so on, because azimuth varies fastest.
        /// </summary>
        internal override void AddValues(double[] values)
        {
            // divide on platform
            IList<int> dims = this.FrameCanal.DIMENSION;
            int i = 0;
            int platformI = this.theFrameCanal.GetDegAxisIndex(); // platform index
            if (platformI < 0 || platformI >= dims.Count)
            {
                throw new ArgumentOutOfRangeException("values", "Axis index is outside the channel dimensions.");
            }
            int platformCount = 1; // platform count
            int aziCount = 1; // in platform Azi count
            for (i = 0; i < dims.Count; i++)
            {
                if (dims[i] < 0)
                {
                    throw new ArgumentOutOfRangeException("values", "Channel dimension must not be negative.");
                }
                if (i < platformI)
                {
                    aziCount = checked(aziCount * dims[i]);
                }
                if (platformI < i)
                {
                    platformCount = checked(platformCount * dims[i]);
                }
            }
            // Only one platform's worth of values is checked here; entries past the end of values
            // are left at 0 by the guard in the fill loop.
            if ((long)aziCount * dims[platformI] > values.Length)
            {
                throw new ArgumentOutOfRangeException("values", "Channel dimensions exceed the frame values.");
            }
            int pm = 0;
            int valindex = 0;
            for (int m = 0; m < platformCount; m++)
            {
                IList<double[]> aziValsList = new List<double[]>();// colection for one platform values
                int n = 0;
                for (n = 0; n < aziCount; n++)
                {
                    aziValsList.Add(new double[dims[platformI]]);
                }
                n = 0;
                for (n = 0; n < dims[platformI]; n++)
                {// fill collection
                    int azin = 0;
                    for (azin = 0; azin < aziValsList.Count; azin++)
                    {
                        if (valindex < values.Count())
                        {
                            aziValsList[azin][n] = values[valindex];
                            valindex++;
                        }
                    }
                }
                int aziI = 0;
                // pm runs on across platforms, so platform m's arrays go to children m*aziCount
                // onward, and arrays beyond Canals.Count are dropped.
                for (; aziI < aziValsList.Count && pm < Canals.Count; pm++)
                {
                    Canals[pm].AddValues(aziValsList[aziI]);
                    aziI++;
                }
            }
        }
        /// <summary>
        /// Collects each child's channel and skips children with fewer than two depths, so the list
        /// may be empty but is never null.
        /// </summary>
        internal override IList<Channel> CreateCanals()
        {
            this.theDisposed = true;
            IList<Channel> canals = new List<Channel>();
            foreach (Canal2DDlisCanal dneCanal in this.Canals)
            {
                IList<Channel> createdCanals = dneCanal.CreateCanals();
                if (createdCanals != null)
                    canals.AddRange(createdCanals);
            }

            return canals;
            
        }
        internal override void CanalDisposing()
        {
        }
    }
    #endregion Evolvent
}
