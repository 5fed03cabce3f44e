/*
 * Computes a Fourier transform of real-valued data on a zero-padded copy whose length is a power
 * of two. Transform is an in-place complex FFT that reads the array as interleaved real and
 * imaginary pairs. Perform converts between that half-length complex transform and the spectrum of
 * the real signal. DoDirect runs Transform and then Perform; DoInverse runs them in the reverse
 * order and rescales.
 */
using System;

namespace TALBERO.Base.Algorithms
{
    /// <summary>
    /// Fast Fourier transform. (for realvalued data).
    /// </summary>
    public static class FFT
    {
        #region Public methods

        /// <summary>
        /// To do the forward (direct) transformation.
        /// </summary>
        /// <param name="sourceData">Source data.</param>
        /// <returns>Result array.</returns>
        public static double[] DoDirect(double[] sourceData)
        {
            if (sourceData == null)
            {
                throw new ArgumentNullException("sourceData");
            }

            // The transform works on a padded copy, so the caller's array is untouched; a length
            // of 5 becomes 8, and an empty input becomes two zeros.
            double[] data = ExtendPowerTwo(sourceData);

            // The complex FFT has to run before the unpacking in Perform; DoInverse uses the
            // opposite order.
            Transform(data, +1);
            Perform(data, +1);

            // Bins zero and half the length are both real, so they share the first pair: for input
            // [1, 0, 0, 0] the array here is [1, 0, 1, 0], and the result is [1, 1, 1, 0].
            double fs0 = data[0], fs1 = data[1];
            data[0] = fs0 + fs1;
            data[1] = fs0 - fs1;

            return data;
        }

        /// <summary>
        /// To do the inverse transformation.
        /// </summary>
        /// <param name="sourceData">Source data.</param>
        /// <returns>Result array.</returns>
        public static double[] DoInverse(double[] sourceData)
        {
            if (sourceData == null)
            {
                throw new ArgumentNullException("sourceData");
            }

            double[] data = ExtendPowerTwo(sourceData);

            Perform(data, -1);

            // Splits the shared first pair back into the two end bins, halved to match the
            // division by half the length below.
            double fs0 = data[0], fs1 = data[1];
            data[0] = 0.5 * (fs0 + fs1);
            data[1] = 0.5 * (fs0 - fs1);

            Transform(data, -1);

            // Tracing [1, 1, 1, 0] gives [2, 0, 0, 0] after Transform, and dividing by 2 returns
            // [1, 0, 0, 0].
            double n2 = data.Length / 2;
            for (int i = 0; i < data.Length; ++i)
            {
                data[i] = data[i] / n2;
            }

            return data;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Performs.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="sign">Sign.</param>
        private static void Perform(double[] data, int sign)
        {
            int i1;
            int r1, r2, r3;
            double temp;

            int ndata = data.Length;
            // theta is the angle step between neighbouring complex bins, and sign picks the
            // forward or inverse direction.
            double theta = sign * Math.PI / (ndata >> 1);
            double ax = -sign * 0.5;

            double aw = Math.Sin(0.5 * theta);
            // wpr and wpi drive a rotation recurrence, so on pass i (wr, wi) holds cos(i·theta)
            // and sin(i·theta) without another Math.Sin call.
            double wpr = -2.0 * (aw) * (aw);
            double wpi = Math.Sin(theta);
            double wr = 1.0 + wpr;
            double wi = wpi;
            int mn2 = ndata >> 2;

            // Each pass combines complex bin i with its mirror bin at half the length minus i; bin
            // zero is left for the callers.
            for (int i = 1; i < mn2; ++i)
            {
                i1 = i + i;
                r1 = i1 + 1;
                r2 = ndata - i1;
                r3 = r2 + 1;

                double c1, c2;
                c1 = 0.5 * (data[i1] + data[r2]);
                c2 = 0.5 * (data[r1] - data[r3]);

                double h21 = -ax * (data[r1] + data[r3]);
                double h12 = ax * (data[i1] - data[r2]);

                data[i1] = c1 + wr * h21 - wi * h12;

                data[r1] = c2 + wr * h12 + wi * h21;
                
                data[r2] = c1 - wr * h21 + wi * h12;
                
                data[r3] = -c2 + wr * h12 + wi * h21;

                temp = wr;
                wr = wr * wpr - wi * wpi + wr;
                wi = wi * wpr + temp * wpi + wi;
            }
        }

        /// <summary>
        /// Transforms.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="sign">Sign.</param>
        private static void Transform(double[] data, int sign)
        {
            int n, mmax, m, j, i, step;
            double aa, temp;

            // The loops below read nn complex values, real parts at even and imaginary parts at
            // odd indexes, and their strides need a power-of-two length.
            int nn = data.Length / 2;
            n = nn << 1;
            j = 1;

            // Moves the complex values into bit-reversed order, using one-based positions i and j;
            // each exchange moves both parts of a value.
            for (i = 1; i < n; i += 2)
            {
                if (j > i)
                {
                    data.Swap(j - 1, i - 1);
                    data.Swap(j, i);
                }

                m = nn;

                while ((m >= 2) && (j > m))
                {
                    j = j - m;
                    m = m >> 1;
                }

                j = j + m;
            }

            mmax = 2;
            double theta = 2 * Math.PI * sign;

            // Each butterfly stage doubles mmax, joining blocks of mmax entries into blocks twice
            // that size.
            while (n > mmax)
            {
                step = mmax << 1;
                double dTheta = theta / mmax;
                aa = Math.Sin(0.5 * dTheta);
                double wpr = -2.0 * aa * aa;
                double wpi = Math.Sin(dTheta);
                double wr = 1.0;
                double wi = 0.0;

                for (m = 1; m < mmax; m += 2)
                {
                    i = m;

                    while (i <= n)
                    {
                        j = i + mmax;
                        // Multiplies the partner at j by the twiddle factor (wr, wi), then
                        // replaces the two values with their sum and their difference.
                        double wtemp = wr * data[j - 1] - wi * data[j];
                        double wi_temp = wr * data[j] + wi * data[j - 1];

                        data[j - 1] = data[i - 1] - wtemp;
                        data[j] = data[i] - wi_temp;
                        data[i - 1] = data[i - 1] + wtemp;
                        data[i] = data[i] + wi_temp;

                        i = i + step;
                    }

                    temp = wr;
                    wr = temp * wpr - wi * wpi + wr;
                    wi = wi * wpr + temp * wpi + wi;
                }

                mmax = step;
            }
        }

        /// <summary>
        /// Extends to the value power of 2.
        /// </summary>
        /// <param name="sourceData">Source data.</param>
        /// <returns>Result array.</returns>
        private static double[] ExtendPowerTwo(double[] sourceData)
        {
            int sourceLength = sourceData.Length;
            int powerTwoLength = MathUtils.Next2Power(sourceLength);

            double[] targetData = new double[powerTwoLength];
            sourceData.CopyTo(targetData, 0);
            for (int i = sourceLength; i < powerTwoLength; ++i)
            {
                targetData[i] = 0;
            }

            return targetData;
        }
        #endregion
    }
}
