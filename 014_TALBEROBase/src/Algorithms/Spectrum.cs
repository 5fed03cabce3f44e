using System;
using TALBERO.Base.Structures;

namespace TALBERO.Base.Algorithms
{
    /// <summary>
    /// Спектр последовательности сигналов
    /// </summary>
    public class Spectrum
    {
        /// <summary>
        /// The period between frames.
        /// </summary>
        private double delta;
        private double[] spectrData;

        /// <summary>
        /// Initialize class with params.
        /// </summary>
        /// <param name="delta">The period between frames.</param>
        public Spectrum(double delta)
        {
            this.delta = delta;
        }

        /// <summary>
        /// Gets the frequency step. Returns 0 if spectrum has not builded. You should to call
        /// Build(double[] sourceData) method before this property.
        /// </summary>
        public double FrequencyStep
        {
            get
            {
                if(spectrData == null || spectrData.Length == 0)
                {
                    return 0;
                }

                // spectrData holds N/2+1 bins for an N-point transform, so the step is 1/(N*delta)
                // with delta in milliseconds; e.g. 1024 points at delta 1 gives 500/(513*1) ≈
                // 0.975 Hz, slightly below the exact 1/(N*delta).
                return 500.0 / (spectrData.Length * delta);
            }
        }

        /// <summary>
        /// Build spectrum with data.
        /// </summary>
        /// <param name="sourceData">Source data.</param>
        public bool Build(double[] sourceData)
        {
            double[] transData = FastFourierTransform.DoDirect(sourceData);
            // A padded length below 2 has no packed DC/Nyquist pair to unpack.
            if (transData == null || transData.Length < 2)
            {
                return false;
            }

            int halfLength = transData.Length / 2;
            // The buffer is reused between builds of the same size; only a size change allocates.
            if (spectrData == null || spectrData.Length != halfLength + 1)
            {
                spectrData = new double[halfLength + 1];
            }

            // The transform packs the real DC term at 0 and the real Nyquist term at 1, so both
            // are single values.
            spectrData[0] = Math.Abs(transData[0]);
            spectrData[halfLength] = Math.Abs(transData[1]);

            for (int i = 1; i < halfLength; i++)
            {
                // Bin i is stored as real at 2i and imaginary at 2i+1; its magnitude is the
                // modulus of that pair.
                int sindex = i << 1;
                spectrData[i] = Math.Sqrt(transData[sindex] * transData[sindex] +
                    transData[sindex + 1] * transData[sindex + 1]);
            }

            return true;
        }

        /// <summary>
        /// Computes the energy of the spectrum for the specified range of frequencies.
        /// </summary>
        /// <param name="frequencyRange">Frequency range</param>
        public double Energy(Range frequencyRange)
        {
            if (spectrData == null || spectrData.Length == 0)
            {
                return 0.0d;
            }

            double step = FrequencyStep;
            // Frequencies are rounded to the nearest bin; a range reaching past the top is clamped
            // to the last bin.
            int from = Convert.ToInt32(frequencyRange.Start / step);

            if (from < 0)
            {
                from = 0;
            }

            int to = Convert.ToInt32(frequencyRange.End / step);

            if(to >= spectrData.Length)
            {
                to = spectrData.Length - 1;
            }

            // Covers ranges entirely above the spectrum or given with End below Start.
            if (to < from)
            {
                return 0.0d;
            }

            ArraySegment<double> segment = new ArraySegment<double>(spectrData, from, to - from + 1);
            return ArrayExtension.Energy(segment);
        }

        /// <summary>
        /// Calculates the energy of the spectrum.
        /// </summary>
        /// <returns></returns>
        public double Energy()
        {
            if (spectrData == null || spectrData.Length == 0)
            {
                return 0.0d;
            }

            return ArrayExtension.Energy(spectrData);
        }
    }
}
