/*
 * Defines the abstract channel type hierarchy. Its 2D variant maps integer sample indices to axis
 * values through a linear offset (Delay) and step (Sample). Both parameters raise change
 * notifications only when their value actually changes. Conversion, cloning and equality all rely
 * on just these two numbers.
 */
using System;
using TALBERO.Base;
using TALBERO.Base.Units;

namespace TALBERO.Data
{
    public abstract class ChannelType : NotificationObject
    {
        protected ChannelType()
        {
        }
    }

    public abstract class Channel2DType: ChannelType
    {
        /// <summary>
        /// Starts at zero, so with the default step of 1.0 a sample index and its value coincide.
        /// </summary>
        private double delay = new double();
        private double sample = 1.0;

        protected Channel2DType()
        {
        }

        public abstract Unit Units
        {
            [System.Diagnostics.DebuggerStepThrough]
            get;
        }
        public double Delay
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return delay;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (delay != value)
                {
                    delay = value;
                    RaisePropertyChanged(()=>Delay);
                }
            }
        }

        public double Sample
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return sample;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (sample != value)
                {
                    sample = value;
                    RaisePropertyChanged(()=>Sample);
                }
            }
        }

        /// <summary>
        /// Linear mapping: with Delay 2 and Sample 0.5, sample 4 gives 4*0.5+2 = 4.
        /// </summary>
        public double SampleToValue(int sampleNumber)
        {
            return sampleNumber * Sample + Delay;
        }
        public int ValueToSample(double value, int sampleCount)
        {
            // A value within 0.001 of the position one past the last sample maps to the last
            // index. For example, with Delay 0, Sample 0.5 and 10 samples, value 5.0 gives 9
            // rather than the floor result 10.
            if(Math.Abs(SampleToValue(sampleCount)-value) < 0.001)
            {
                return sampleCount - 1;
            }
            // Otherwise the value is floored to its sample, e.g. Delay 0, Sample 0.5, value 2.3
            // gives floor(4.6) = 4.
            return Convert.ToInt32(Math.Floor((value - Delay) / Sample));
        }

        public Channel2DType Clone()
        {
            // Copies only Delay and Sample onto a new instance of the same runtime type.
            Channel2DType clone = TypeUtils.CreateInstance(this.GetType()) as Channel2DType;
            clone.Delay = this.Delay;
            clone.Sample = this.Sample;
            return clone;
        }

        public override bool Equals(object obj)
        {
            if(obj == null)
                return false;
            // Requires the exact same runtime type, so different subclasses never compare equal
            // even with identical parameters.
            if(obj.GetType() != GetType())
                return false;
            Channel2DType other = obj as Channel2DType;
            return other.Delay == Delay && other.Sample == Sample;
        }
        
        public override int GetHashCode()
        {
            unchecked
            {
                return this.Delay.GetHashCode() & this.Sample.GetHashCode();
            }
        }
    }
}
