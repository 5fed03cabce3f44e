using System;

namespace Mathematics.Special
{
    /// <summary>
    /// Caches the per-(n, m) prefixes and sum coefficients for n up to fMaxnmCalculated, and
    /// extends them on demand. The cached arrays and the power buffers are shared instance state
    /// that each call overwrites.
    /// </summary>
    public class LegendrePolynomialIFast : LegendrePolynomialISimple
    {
        /// <summary>
        /// Максимальная степень, для которой вычисление уже будет вестись неточно вследствие переполнения регистра.
        /// </summary>
        protected const int MaxPrecisePower = 32;
        /// <summary>
        /// Предвычисленные значения множителей, входящих в присоединенные полиномы Лежандра.
        /// </summary>
        protected double[][] fnmIntPrefixes;
        /// <summary>
        /// Предвычисленные значения сумм, входящих в присоединенные полиномы Лежандра.
        /// </summary>
        protected double[][][] fnmPowPrefixes;
        /// <summary>
        /// Максимальная степень, для которой выполнялось вычисление значений выражений.
        /// </summary>
        protected int fMaxnmCalculated = 0;

        /// <summary>
        /// Определяет и инициализирует все переменные данного класса.
        /// </summary>
        protected override void InitVariables()
        {
            base.InitVariables();

            // Power buffers are presized so that FillPowers has room for nm up to MaxPrecisePower.
            fnmPowers = new double[MaxPrecisePower + 1];
            fdnmPowers = new double[MaxPrecisePower + 1];

            // The cache is built eagerly for n up to MaxPrecisePower, so calls with smaller n do
            // no setup work.
            RecalculateFastPnmData(MaxPrecisePower);
        }

        /// <summary>
        /// Вычисляет первые nmax+1 множителей, входящих в присоединенные полиномы Лежандра (для использования в быстром вычислении полиномов).
        /// </summary>
        /// <param name="nmax"></param>
        protected void RecalculateFastPnmIntPrefixes(int nmax)
        {
            // Jagged triangle: row n holds entries m = 0..n, so m > n or a negative m is outside
            // the array.
            fnmIntPrefixes = new double[nmax + 1][];

            for(int n = 0; n <= nmax; n++)
            {
                fnmIntPrefixes[n] = new double[n + 1];

                for(int m = 0; m <= n; m++)
                {
                    fnmIntPrefixes[n][m] = PnmIntPrefix(n, m);
                }
            }
        }

        /// <summary>
        /// Вычисляет первые nmax+1 сумм, входящих в присоединенные полиномы Лежандра (для использования в быстром вычислении полиномов).
        /// </summary>
        /// <param name="nmax"></param>
        protected void RecalculateFastPnmPowPrefixes(int nmax)
        {
            fnmPowPrefixes = new double[nmax + 1][][];

            for(int n = 0; n <= nmax; n++)
            {
                fnmPowPrefixes[n] = new double[n + 1][];

                for(int m = 0; m <= n; m++)
                {
                    int cnt;
                    int nm = n-m;

                    cnt = nm/2;

                    // Slot 0 is never written and stays 0.0; the leading coefficient 1 is applied
                    // implicitly by the sums.
                    fnmPowPrefixes[n][m] = new double[cnt+1];

                    int l1, k1, l, mult;
                    double prefix = 1.0;
                    k1 = 2 * n - 1;
                    l1 = nm;
                    mult = 2;

                    for(l = 1; l <= cnt; l++)
                    {
                        l1 -= 2;
                        // Same coefficient recurrence as the simple PnmSum, so entry l holds the
                        // multiplier of x^(n-m-2l).
                        prefix = -prefix * (l1 + 2) * (l1 + 1) / (mult * k1);
                        fnmPowPrefixes[n][m][l] = prefix;
                        mult += 2;
                        k1 -= 2;
                    }
                }
            }
        }

        /// <summary>
        /// Вычисляет первые nmax+1 выражений, входящих в присоединенные полиномы Лежандра (для использования в быстром вычислении соотвутствующих полиномов).
        /// </summary>
        /// <param name="nmax"></param>
        protected void RecalculateFastPnmData(int nmax)
        {
            // Both tables are rebuilt from scratch for 0..nmax, not appended, so growing the cache
            // costs O(nmax^3).
            RecalculateFastPnmIntPrefixes(nmax);
            RecalculateFastPnmPowPrefixes(nmax);

            // The limit is set only after both tables exist, because callers use it to decide
            // whether indexing the tables is valid.
            fMaxnmCalculated = nmax;
        }

        /// <summary>
        /// Вычисление нужной суммы, входящей в присоединенные полиномы Лежандра.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="m"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        protected override double PnmSum(int n, int m, double x)
        {
            double sum;
            int nm = n - m;
            LegendrePolynomial.FillPowers(x, nm, ref fnmPowers);

            sum = fnmPowers[nm];

            int l1, l, cnt;
            l1 = nm;

            cnt = nm / 2;

            for(l = 1; l <= cnt; l++)
            {
                l1 -= 2;
                // Coefficients are read from the cache, so n must not exceed fMaxnmCalculated. The
                // public methods check this before calling.
                sum += fnmPowPrefixes[n][m][l] * fnmPowers[l1];
            }

            return sum;
        }

        /// <summary>
        /// Вычисление нужной суммы, входящей в производные присоединенных полиномов Лежандра.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="m"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        protected override double dPnmSum(int n, int m, double x)
        {
            double sum = 0.0;
            int nm = n - m;

            if(nm <= 0)
            {
                return sum;
            }

            LegendrePolynomial.FillPowers(x, nm - 1, ref fdnmPowers);
            sum = nm * fdnmPowers[nm - 1];

            int l = nm, cnt, i;

            cnt = nm / 2;

            // As in the simple version, the constant term of an even-degree sum has zero
            // derivative and is skipped.
            if(nm % 2 == 0)
            {
                cnt--;
            }

            for(i = 1; i <= cnt; i++)
            {
                l -= 2;
                // Cached entry i is the coefficient of x^l, and l*x^(l-1) is its derivative.
                sum += fnmPowPrefixes[n][m][i] * l * fdnmPowers[l - 1];
            }

            return sum;
        }

        /// <summary>
        /// Вывычисление значения присоединенного полинома Лежандра в точке x.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="m"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double Pnm(int n, int m, double x)
        {
            // Growing to n+10 leaves room so that nearby larger n do not trigger a rebuild on
            // every call.
            if(n > fMaxnmCalculated)
            {
                RecalculateFastPnmData(n + 10);
            }

            double res = fnmIntPrefixes[n][m] * Math.Pow(1.0 - Math.Pow(x, 2), 0.5 * m) * PnmSum(n, m, x);
            return res;
        }

        /// <summary>
        /// Вывычисление значения производной присоединенного полинома Лежандра в точке x.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="m"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double dPnm(int n, int m, double x)
        {
            double res;
            if(n > fMaxnmCalculated)
            {
                RecalculateFastPnmData(n + 10);
            }
            if(m == 0)
            {
                res = fnmIntPrefixes[n][m] * dPnmSum(n, m, x);
            }
            else
            {
                // The singular m = 1 case at x = +-1 returns the signed infinity before any cached
                // values are multiplied.
                if(m == 1 && Math.Abs(x) == 1.0)
                {
                    if(n % 2 == 0)
                    {
                        res = double.NegativeInfinity;
                    }
                    else
                    {
                        if(x > 0.0)
                        {
                            res = double.NegativeInfinity;
                        }
                        else
                        {
                            res = double.PositiveInfinity;
                        }
                    }
                }
                else
                {
                    res = fnmIntPrefixes[n][m] * (Math.Pow(1.0 - Math.Pow(x, 2), 0.5 * m) * dPnmSum(n, m, x) - x * m * Math.Pow(1.0 - Math.Pow(x, 2), 0.5 * m - 1) * PnmSum(n, m, x));
                }
            }

            return res;
        }

        /// <summary>
        /// Вывычисление отношения присоединенного полинома Лежандра к sqrt(1 - x^2) в точке x.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="m"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double PnmDSqrtX(int n, int m, double x)
        {
            double res;
            if(n > fMaxnmCalculated)
            {
                RecalculateFastPnmData(n + 10);
            }
            if(m == 0 && Math.Abs(x) == 1.0)
            {
                if(n % 2 == 0)
                {
                    res = double.PositiveInfinity;
                }
                else
                {
                    if(x > 0.0)
                    {
                        res = double.PositiveInfinity;
                    }
                    else
                    {
                        res = double.NegativeInfinity;
                    }
                }
            }
            else
            {
                res = fnmIntPrefixes[n][m] * Math.Pow(1.0 - Math.Pow(x, 2), 0.5 * (m - 1)) * PnmSum(n, m, x);
            }

            return res;
        }

        /// <summary>
        /// Вычисляет присоединенный полином Лежандра и его отношение к sqrtx.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="m"></param>
        /// <param name="x"></param>
        /// <param name="sqrtx"></param>
        /// <param name="lpnm"></param>
        /// <param name="lpnmdsqrt"></param>
        public override void PnmDSqrtX1(int n, int m, double x, double sqrtx, out double lpnm, out double lpnmdsqrt)
        {
            if(n > fMaxnmCalculated)
            {
                RecalculateFastPnmData(n + 10);
            }
            if(m == 0 && sqrtx == 0.0)
            {
                if(n % 2 == 0)
                {
                    lpnmdsqrt = double.PositiveInfinity;
                }
                else
                {
                    if(x > 0.0)
                    {
                        lpnmdsqrt = double.PositiveInfinity;
                    }
                    else
                    {
                        lpnmdsqrt = double.NegativeInfinity;
                    }
                }

                // This calls the overridable Pnm, which here is the cached version; the cache
                // already covers n because of the check above.
                lpnm = Pnm(n, m, x);
            }
            else
            {
                lpnmdsqrt = fnmIntPrefixes[n][m] * Math.Pow(sqrtx, m - 1) * PnmSum(n, m, x);
                lpnm = lpnmdsqrt * sqrtx;
            }
        }

        /// <summary>
        /// Вычисляет присоединенный полином Лежандра и его отношения к sqrtx и к квадрату sqrtx.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="m"></param>
        /// <param name="x"></param>
        /// <param name="sqrtx"></param>
        /// <param name="lpnm"></param>
        /// <param name="lpnmdsqrt"></param>
        /// <param name="lpnmdsqrt2"></param>
        public override void PnmDSqrtX2(int n, int m, double x, double sqrtx, out double lpnm, out double lpnmdsqrt, out double lpnmdsqrt2)
        {
            if(n > fMaxnmCalculated)
            {
                RecalculateFastPnmData(n + 10);
            }
            if(m < 2 && sqrtx == 0.0)
            {
                if((m + n) % 2 == 0)
                {
                    lpnmdsqrt2 = double.PositiveInfinity;
                }
                else
                {
                    if(x > 0.0)
                    {
                        lpnmdsqrt2 = double.PositiveInfinity;
                    }
                    else
                    {
                        lpnmdsqrt2 = double.NegativeInfinity;
                    }
                }

                // PnmDSqrtX1 repeats the cache-size check, which is harmless because the cache was
                // already extended to cover n.
                PnmDSqrtX1(n, m, x, sqrtx, out lpnm, out lpnmdsqrt);
            }
            else
            {
                lpnmdsqrt2 = fnmIntPrefixes[n][m] * Math.Pow(sqrtx, m - 2) * PnmSum(n, m, x);
                lpnmdsqrt = lpnmdsqrt2 * sqrtx;
                lpnm = lpnmdsqrt * sqrtx;
            }
        }
    }
}
