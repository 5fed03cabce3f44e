/*
 * One decoded frame: a depth and, for each loaded channel, the array of values read for it.
 */
using System;
using System.Collections.Generic;
using TALBERO.Data;

namespace TALBERO.Files.LIS
{
    class LRDataFrame
    {
        private Depth theDepth = new Depth();
        private Dictionary<DataSpec, Double[]> theValues = new Dictionary<DataSpec, Double[]>();

        internal Depth Depth
        {
            get => this.theDepth;
            set => this.theDepth = value;
        }

        /// <summary>
        /// With several samples the array is split into SampleCount equal slices, e.g. 12 values
        /// with SampleCount 3 give slices of 4 and sample 2 returns elements 8 to 11. With one
        /// sample the stored array itself is returned.
        /// </summary>
        internal Double[] GetValues(DataSpec dataSpec, UInt32 sample)
        {
            if (dataSpec.SampleCount == 1)
            {
                return this.theValues[dataSpec];
            }
            else if (dataSpec.SampleCount == 0)
            {
                return null;
            }
            else
            {
                Double[] result = new Double[theValues[dataSpec].Length / dataSpec.SampleCount];
                Array.Copy(this.theValues[dataSpec], sample * result.Length,result, 0, result.Length);
                return result;
            }
        }

        internal void AddValue(DataSpec dataSpec, Double[] values)
        {
            // Each spec can be added once per frame; Dictionary.Add throws on a repeat, and keys
            // compare by reference.
            this.theValues.Add(dataSpec, values);
        }
    }
}
