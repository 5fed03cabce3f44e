using System;

namespace Mathematics.Special
{
    /// <summary>
    /// Evaluates Legendre polynomials by the three-term recurrence and associated functions by an
    /// explicit power sum, with nothing cached between calls.
    /// </summary>
    public class LegendrePolynomialISimple : LegendrePolynomialI
    {
        /// <summary>
        /// Определяет и инициализирует все переменные данного класса.
        /// </summary>
        protected override void InitVariables()
        {
            base.InitVariables();
        }

        /// <summary>
        /// Вычисляет первые n полиномов Лежандра в точке x, сохраняя результат в массиве fnValues.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="x"></param>
        protected override void FillN(int n, double x)
        {
            // The buffer only grows; a shorter request reuses the larger array, and entries above
            // n keep values from an earlier call.
            if(n + 1 > fnValues.Length)
            {
                fnValues = new double[n + 1];
            }

            for(int i = 0; i <= n; i++)
            {
                switch(i)
                {
                    case 0: { fnValues[i] = 1.0; break; }
                    case 1: { fnValues[i] = x; break; }
                    case 2: { fnValues[i] = 1.5 * (x * x) - 0.5; break; }
                    default:
                        {
                            // Bonnet recurrence i*P_i = (2i-1)*x*P_{i-1} - (i-1)*P_{i-2}. Example
                            // at x = 0.5, i = 3: (5*0.5*(-0.125) - 2*0.5)/3 = -0.4375.
                            fnValues[i] = ((2 * i - 1) * x * fnValues[i - 1] - (i - 1) * fnValues[i - 2]) / (i);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Вычисляет производные первых n полиномов Лежандра в точке x, сохраняя результат в массиве fdnValues.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="x"></param>
        protected override void FilldN(int n, double x)
        {
            // P_0..P_{n-1} must be filled first because the derivative recurrence reads
            // fnValues[i-1].
            FillN(n - 1, x);

            if(n + 1 > fdnValues.Length)
            {
                fdnValues = new double[n + 1];
            }

            for(int i = 0; i <= n; i++)
            {
                switch(i)
                {
                    case 0: { fdnValues[i] = 0.0; break; }
                    case 1: { fdnValues[i] = 1.0; break; }
                    case 2: { fdnValues[i] = 3.0 * x; break; }
                    default:
                        {
                            // Derivative of the Bonnet recurrence: i*P'_i = (2i-1)*(P_{i-1} +
                            // x*P'_{i-1}) - (i-1)*P'_{i-2}. Example at x = 0.5, i = 3: (5*(-0.125
                            // + 0.5*1.5) - 2*1)/3 = 0.375.
                            fdnValues[i] = ((2 * i - 1) * ((fnValues[i - 1]) + x * (fdnValues[i - 1])) - (i - 1) * fdnValues[i - 2]) / (i);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Вычисляет вторые производные первых n полиномов в точке x, сохраняя результат в массиве fd2nValues.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="x"></param>
        protected override void Filld2N(int n, double x)
        {
            // Fills P' up to n-1, and through FilldN also P up to n-2, because the recurrence
            // below reads fdnValues[i-1].
            FilldN(n - 1, x);

            if(n + 1 > fd2nValues.Length)
            {
                fd2nValues = new double[n + 1];
            }

            for(int i = 0; i <= n; i++)
            {
                switch(i)
                {
                    case 0: { fd2nValues[i] = 0.0; break; }
                    case 1: { fd2nValues[i] = 0.0; break; }
                    case 2: { fd2nValues[i] = 3.0; break; }
                    case 3: { fd2nValues[i] = 15.0 * x; break; }
                    default:
                        {
                            // Second derivative of the recurrence: i*P''_i = (2i-1)*(2*P'_{i-1} +
                            // x*P''_{i-1}) - (i-1)*P''_{i-2}.
                            fd2nValues[i] = ((2 * i - 1) * (2 * (fdnValues[i - 1]) + x * fd2nValues[i - 1]) - (i - 1) * fd2nValues[i - 2]) / (i);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Вычисляет сумму, входящую во многие выведенные формулы, связанные с присоединенными полиномами Лежандра.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="m"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        protected virtual double PnmSum(int n, int m, double x)
        {
            double sum;
            int nm = n - m;
            // Requires 0 <= m <= n; nm is the top power of x in the sum, and fnmPowers must hold
            // indices 0..nm after this call.
            LegendrePolynomial.FillPowers(x, nm, ref fnmPowers);

            sum = fnmPowers[nm];

            int i, k1, l1, mult;
            double prefix = 1.0;
            k1 = 2 * n - 1;
            l1 = nm;
            mult = 2;

            // Adds the terms x^(nm-2), x^(nm-4), ... down to x^0 or x^1, nm/2 terms after the
            // leading one.
            for(i = 1; i <= nm / 2; i++)
            {
                l1 -= 2;
                // Each coefficient is the previous one times -(l+2)(l+1)/(2i*(2n-2i+1)), so the
                // signs alternate. Example n = 2, m = 0: -(2*1)/(2*3) = -1/3, giving the sum x^2 -
                // 1/3.
                prefix = -prefix * (l1 + 2) * (l1 + 1) / (mult * k1);
                sum += prefix * fnmPowers[l1];
                mult += 2;
                k1 -= 2;
            }

            return sum;
        }

        /// <summary>
        /// Вычисляет сумму, входящую во многие выведенные формулы, связанные с производными присоединенными полиномов Лежандра в точке x.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="m"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        protected virtual double dPnmSum(int n, int m, double x)
        {
            double sum = 0.0;
            int nm = n - m;

            // When m == n the sum is a constant, so its derivative is zero; this also keeps the
            // power index nm-1 from going negative.
            if(nm <= 0)
            {
                return sum;
            }

            LegendrePolynomial.FillPowers(x, nm - 1, ref fdnmPowers);
            sum = nm * fdnmPowers[nm - 1];

            int k = 2 * n - 1, l = nm, mult = 2, i;
            double prefix = 1.0;

            int limit = nm / 2;

            // For even nm the last term of PnmSum is x^0, and its derivative vanishes, so that
            // term is dropped here.
            if(nm % 2 == 0)
            {
                limit--;
            }

            for(i = 1; i <= limit; i++)
            {
                l -= 2;
                prefix = -prefix * (l + 2) * (l + 1) / (mult * k);
                // The term l*x^(l-1) is the derivative of x^l, using the same coefficients as
                // PnmSum.
                sum += prefix * l * fdnmPowers[l - 1];
                mult += 2;
                k -= 2;
            }

            return sum;
        }

        /// <summary>
        /// Вычисляет множитель, входящий в присоединенные полиномы Лежандра при целых m и n.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        protected double PnmIntPrefix(int n, int m)
        {
            // Returns (2n)!/(n! * (n-m)! * 2^n), the leading coefficient of the m-th derivative of
            // P_n. Example n = 2, m = 0: 12/(2*4) = 1.5, and 1.5*(x^2 - 1/3) = P_2.
            double res;
            double sumprod = 1.0;

            // The product (n+1)...(2n) equals (2n)!/n!, which grows quickly and loses exactness as
            // n becomes large.
            for(int i = n + 1; i <= 2 * n; i++)
            {
                sumprod *= i;
            }

            double multprod = 1.0;

            for(int i = 2; i <= n - m; i++)
            {
                multprod *= i;
            }

            res = sumprod / (multprod * Math.Pow(2, n));
            return res;
        }

        /// <summary>
        /// Возвращает значение полинома Лежандра порядка n в точке x.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double Pn(int n, double x)
        {
            FillN(n, x);
            double res = fnValues[n];
            return res;
        }

        /// <summary>
        /// Возвращает значение производной полинома Лежандра порядка n в точке x.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double dPn(int n, double x)
        {
            FilldN(n, x);
            double res = fdnValues[n];
            return res;
        }

        /// <summary>
        /// Возвращает значение второй производной полинома Лежандра порядка n в точке x.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double d2Pn(int n, double x)
        {
            Filld2N(n, x);
            double res = fd2nValues[n];
            return res;
        }

        /// <summary>
        /// Вычисляет значение присоединенного полинома Лежандра порядка n, m в точке x.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="m"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double Pnm(int n, int m, double x)
        {
            // Pnm = prefix * (1-x^2)^(m/2) * sum. This form has no (-1)^m factor.
            double res = PnmIntPrefix(n, m) * Math.Pow(1.0 - Math.Pow(x, 2), 0.5 * m) * PnmSum(n, m, x);
            return res;
        }

        /// <summary>
        /// Вычисляет значение производной присоединенного полинома Лежандра порядка n, m в точке x.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="m"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double dPnm(int n, int m, double x)
        {
            double res;

            if(m == 0)
            {
                res = PnmIntPrefix(n, m) * dPnmSum(n, m, x);
            }
            else
            {
                // For m = 1 at x = +-1 the factor (1-x^2)^(m/2-1) is infinite, so the signed limit
                // is returned directly and the product is never formed.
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
                    res = PnmIntPrefix(n, m) * (Math.Pow(1.0 - Math.Pow(x, 2), 0.5 * m) * dPnmSum(n, m, x) - x * m * Math.Pow(1.0 - Math.Pow(x, 2), 0.5 * m - 1) * PnmSum(n, m, x));
                }
            }

            return res;
        }

        /// <summary>
        /// Вычисляет отношение присоединенного полинома Лежандра порядка n, m в точке x к sqrt(1 - x^2).
        /// </summary>
        /// <param name="n"></param>
        /// <param name="m"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        public override double PnmDSqrtX(int n, int m, double x)
        {
            double res;

            // For m = 0 the ratio P_n/sqrt(1-x^2) diverges at x = +-1. Its sign follows P_n(+-1) =
            // (+-1)^n.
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
                // The exponent (m-1)/2 divides Pnm by sqrt(1-x^2) without a separate division.
                res = PnmIntPrefix(n, m) * Math.Pow(1.0 - Math.Pow(x, 2), 0.5 * (m - 1)) * PnmSum(n, m, x);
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
            // sqrtx is taken from the caller as sqrt(1-x^2), and x is checked against it only
            // through this zero test.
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

                // Pnm itself stays finite here, so it is computed on its own path rather than
                // derived from the infinite ratio.
                lpnm = Pnm(n, m, x);
            }
            else
            {
                // Math.Pow(sqrtx, -1) is used for m = 0, which is finite because sqrtx is nonzero
                // on this branch.
                lpnmdsqrt = PnmIntPrefix(n, m) * Math.Pow(sqrtx, m - 1) * PnmSum(n, m, x);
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
            // Only m = 0 and m = 1 make the division by sqrtx^2 singular at sqrtx = 0. For m >= 2
            // the power m-2 stays non-negative.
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

                // The remaining two outputs come from the one-power routine, which keeps its own
                // zero handling for m = 0.
                PnmDSqrtX1(n, m, x, sqrtx, out lpnm, out lpnmdsqrt);
            }
            else
            {
                lpnmdsqrt2 = PnmIntPrefix(n, m) * Math.Pow(sqrtx, m - 2) * PnmSum(n, m, x);
                lpnmdsqrt = lpnmdsqrt2 * sqrtx;
                lpnm = lpnmdsqrt * sqrtx;
            }
        }
    }
}
