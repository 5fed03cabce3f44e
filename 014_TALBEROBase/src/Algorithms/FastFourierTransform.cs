using System;

namespace TALBERO.Base.Algorithms
{
	/// <summary>
	/// Fast Fourier Transform Class
	/// </summary>
    public static class FastFourierTransform
    {
        /// <summary>
        /// Выполняет преобразование Фурье над сигналом.
        /// В выходном буфере косинусные составляющие на четных, 
        /// синусные составляющие на нечетных позициях.
        /// </summary>
        /// <param name="sourceData">Исходный буфер данных.</param>
        /// <returns>Выходной буфер данных.</returns>
        /// <exception cref="ArgumentException">
        /// <para>Исходный буфер данных is <b>null</b>.</para>
        /// </exception>
        public static double[] DoDirect(double[] sourceData)
        {
            if (sourceData == null)
            {
                throw new ArgumentNullException("sourceData");
            }

            //Строим массив-степень двойки
            double[] destElement = ExtendPowerTwo(sourceData);
            // Bit-reversal and butterflies compute a complex FFT of half length; Perform then
            // untangles it into the spectrum of the real signal.
            Transform(destElement, 1);
            Perform(destElement, 1);

            // с помощью Симметричного решения вычисяем
            // энергию для частоты 0 Гц и системной частоты
            // Thus why except DC and system Frequency all harmonics
            // are stored in the spectrum in pair parts [2*harmonica
            // and 2*harmonica+1] - Real and Img/
            double tempData = destElement[0];
            // Packs the real DC term into slot 0 and the real Nyquist term into slot 1, which have
            // no imaginary parts.
            destElement[0] = destElement[0] + destElement[1];
            destElement[1] = tempData - destElement[1];

            return destElement;
        }

        /// <summary>
        /// Выполняет обратное преобразование Фурье над сигналом
        /// </summary>
        /// <param name="sourceData">Исходный буфер данных.</param>
        /// <returns>Выходной буфер данных.</returns>
        /// <exception cref="ArgumentException">
        /// <para>Исходный буфер данных is <b>null</b>.</para>
        /// </exception>
        public static double[] DoInverse(double[] sourceData)
        {
            if (sourceData == null)
            {
                throw new ArgumentNullException("sourceData");
            }

            //Строим массив-степень двойки
            double[] destData = ExtendPowerTwo(sourceData);
            // Inverse order: undo the real-signal packing first, then run the complex inverse.
            Perform(destData, -1);

            double tempData = destData[0];
            destData[0] = 0.5 * (destData[0] + destData[1]);
            destData[1] = 0.5 * (tempData - destData[1]);
            Transform(destData, -1);

            // Scaling by N/2 together with the 0.5 factors above restores the original amplitude.
            double halfLength = destData.Length / 2;
            for (int i = 0; i < destData.Length; i++)
            {
                destData[i] = destData[i] / halfLength;
            }

            return destData;
        }
		
		/// <summary>
        /// Предварительная подготовка данных. Данные упроядочиваются. Нулевой и следующий
        /// элемент остаются на своих местах, последующие элементы с индексом N изменяются
        /// на обратно пропорциональные с индексами N/2. Далее вычисляются коэффициенты и изменяются данные.
        /// </summary>
        /// <param name="data">Данные</param>
        /// <param name="sign">Знак преобразования</param>
        private static void Perform(double[] data, int sign)
        {
            int ilength = data.Length;
            // Twiddle angle step is pi/(N/2) for the real-signal split; sign selects direction.
            double theta = sign * Math.PI / (ilength >> 1);
            double ax;

            ax = -sign * 0.5;

            double temp = Math.Sin(0.5 * theta);
            double wpr = -2 * temp * temp;
            double wpi = Math.Sin(theta);

            double wr = 1 + wpr;
            double wi = wpi;

            // Processes symmetric pairs of bins i and N/2-i together; bin 0 is handled by the
            // caller and the middle bin needs no change.
            for (int i = 1; i < (ilength >> 2); i++)
            {
                int i2rev = i + i;
                int i1 = i2rev + 1;
                int i3rev = ilength - i2rev;
                int i4 = i3rev + 1;
                double h1r = 0.5 * (data[i2rev] + data[i3rev]);
                double h1i = 0.5 * (data[i1] - data[i4]);
                double h2r = -ax * (data[i1] + data[i4]);
                double h2i = ax * (data[i2rev] - data[i3rev]);

                data[i2rev] = h1r + wr * h2r - wi * h2i;
                data[i1] = h1i + wr * h2i + wi * h2r;
                data[i3rev] = h1r - wr * h2r + wi * h2i;
                data[i4] = -h1i + wr * h2i + wi * h2r;

                temp = wr;
                // Rotates the twiddle factor by a recurrence instead of calling Sin/Cos each step.
                wr = wr * wpr - wi * wpi + wr;
                wi = wi * wpr + temp * wpi + wi;
            }
        }

        /// <summary>
        /// Преобразование массива вещественных чисел в массив комплексных чисел, реверсированый по битам.
        /// </summary>
        /// <param name="data">Данные</param>
        /// <param name="sign">Знак преобразования</param>
        private static void Transform(double[] data, int sign)
        {
            //Реализация алгоритма БПФ с временной переработкой.
            //Согласно базовому исследованию,входной массив переворочивается по переставляющей битовой схеме.
            //Исходныя расчетная формула (1):
            //
            //           1    N-1                 -j*n*k
            //x(k)=   ---- * Sum (x(n) * (cos)/(sin)(2*pi/N))   при k=0,1....,N-1.
            //          N    n=0

            int half_data_length = data.Length / 2;
            int data_length = half_data_length << 1;
            int i, j = 1, n, m;

            // Bit-reversal permutation over complex pairs; j and m are 1-based odd indices, hence
            // the -1 for the real part.
            for (m = 1; m < data_length; m += 2)
            {
                // Swapping only when j > m exchanges each pair once.
                if (j > m)
                {
                    ArrayExtension.Swap(data, j - 1, m - 1); //Выполняет обмен действительной и мнимой частей
                    ArrayExtension.Swap(data, j, m);
                }

                n = half_data_length;
                while ((n >= 2) && (j > n))
                {
                    j = j - n;
                    n = n >> 1;
                }
                j = j + n;
            }

            int istep;
            n = 2;

            //Множитель частоты Sin and Cos для частотной составляющей отличается в 2 раза от n
            double theta = Math.Tau * sign;

            double swr, swi, wstpr, wstpi, wtemp, wpi, wi, wr;

            // Danielson-Lanczos stages: each pass doubles the butterfly span n until it covers the
            // whole buffer.
            while (data_length > n)
            {
                istep = n << 1;
                wpi = theta / n;
                wtemp = Math.Sin(0.5 * wpi);

                wstpr = -2 * wtemp * wtemp;
                wstpi = Math.Sin(wpi);

                wr = 1;
                wi = 0;

                for (m = 1; m < n; m += 2)
                {
                    for (i = m; i <= data_length; i += istep)
                    {
                        j = i + n;
                        swr = wr * data[j - 1] - wi * data[j];
                        swi = wr * data[j] + wi * data[j - 1];
                        data[j - 1] = data[i - 1] - swr;
                        data[j] = data[i] - swi;
                        data[i - 1] = data[i - 1] + swr;
                        data[i] = data[i] + swi;
                    }
                    // tempr - это дельта для следующей
                    // заглавной частоты
                    wtemp = wr;
                    // Trig recurrence for the next twiddle; wstpr = -2sin²(θ/2) keeps precision
                    // better than cos(θ)-1.
                    wr = wr * wstpr - wi * wstpi + wr;
                    wi = wi * wstpr + wtemp * wstpi + wi;
                }
                n = istep;
            }
        }

        /// <summary>
        /// Приводит исходный массив к виду [2^k][2],
        /// где k - степень двойки (2^10=1024)
        /// </summary>
        /// <param name="sourceData">Данные</param>
        /// <returns>Расширенный данные</returns>
        private static double[] ExtendPowerTwo(double[] sourceData)
        {
            int sourceLength = sourceData.Length;
            // An already power-of-two length is kept; the tail beyond the source is zero.
            int newLength = MathExt.NextPowerOfTwo(sourceLength);

            double[] destElement = new double[newLength];
            sourceData.CopyTo(destElement, 0);

            for (int i = sourceLength; i < newLength; i++)
            {
                destElement[i] = 0;
            }
            return destElement;
        }
    }
}
