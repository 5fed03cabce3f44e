/*
 * Defines the numerically evaluable real special functions that sit beside the symbolic derivative
 * rules: the eight order-0 and order-1 Bessel functions and the one- and two-parameter Legendre
 * functions. Each class reports a name, an argument count and a parameter count. Its DoCalculate
 * unboxes the single argument as a double and hands it to a numeric routine from
 * Mathematics.Special. The Legendre classes also check their parameters and convert them to int
 * before calling a LegendrePolynomialI calculator, which each instance creates in its constructor
 * and keeps for its lifetime.
 */
using Mathematics.Special;

namespace Analytics.Functions {
    /// <exclude/>
    public sealed class BesselJ0: BaseRealSpecialFunction {
        protected sealed override string GetName() {
            return Special.Literals.BesselJ0Name;
        }
        protected sealed override int GetArgumentCount() {
            return 1;
        }
        protected sealed override int GetParameterCount() {
            return 0;
        }

        /// <summary>
        /// arguments[0] is unboxed with a cast, so it must hold a boxed double. A boxed int or
        /// other numeric type throws InvalidCastException rather than being converted.
        /// </summary>
        protected sealed override object DoCalculate(object[] parameters, object[] arguments) {
            return Bessel.J0((double)arguments[0]);
        }
    }
    /// <exclude/>
    public sealed class BesselJ1: BaseRealSpecialFunction {
        protected sealed override string GetName() {
            return Special.Literals.BesselJ1Name;
        }
        protected sealed override int GetArgumentCount() {
            return 1;
        }
        protected sealed override int GetParameterCount() {
            return 0;
        }

        protected sealed override object DoCalculate(object[] parameters, object[] arguments) {
            return Bessel.J1((double)arguments[0]);
        }
    }
    /// <exclude/>
    public sealed class BesselY0: BaseRealSpecialFunction {
        protected sealed override string GetName() {
            return Special.Literals.BesselY0Name;
        }
        protected sealed override int GetArgumentCount() {
            return 1;
        }
        protected sealed override int GetParameterCount() {
            return 0;
        }

        protected sealed override object DoCalculate(object[] parameters, object[] arguments) {
            return Bessel.Y0((double)arguments[0]);
        }
    }
    /// <exclude/>
    public sealed class BesselY1: BaseRealSpecialFunction {
        protected sealed override string GetName() {
            // Yields the same string as Special.Literals.BesselY1Name, which is also built from
            // "Y" and the subscript digit at index 1.
            return "Y" + Symbols.SubscriptDigits[1];
        }
        protected sealed override int GetArgumentCount() {
            return 1;
        }
        protected sealed override int GetParameterCount() {
            return 0;
        }

        protected sealed override object DoCalculate(object[] parameters, object[] arguments) {
            return Bessel.Y1((double)arguments[0]);
        }
    }
    /// <exclude/>
    public sealed class BesselI0: BaseRealSpecialFunction {
        protected sealed override string GetName() {
            return Special.Literals.BesselI0Name;
        }
        protected sealed override int GetArgumentCount() {
            return 1;
        }
        protected sealed override int GetParameterCount() {
            return 0;
        }

        protected sealed override object DoCalculate(object[] parameters, object[] arguments) {
            return Bessel.I0((double)arguments[0]);
        }
    }
    /// <exclude/>
    public sealed class BesselI1: BaseRealSpecialFunction {
        protected sealed override string GetName() {
            return Special.Literals.BesselI1Name;
        }
        protected sealed override int GetArgumentCount() {
            return 1;
        }
        protected sealed override int GetParameterCount() {
            return 0;
        }

        protected sealed override object DoCalculate(object[] parameters, object[] arguments) {
            return Bessel.I1((double)arguments[0]);
        }
    }
    /// <exclude/>
    public sealed class BesselK0: BaseRealSpecialFunction {
        protected sealed override string GetName() {
            return Special.Literals.BesselK0Name;
        }
        protected sealed override int GetArgumentCount() {
            return 1;
        }
        protected sealed override int GetParameterCount() {
            return 0;
        }

        protected sealed override object DoCalculate(object[] parameters, object[] arguments) {
            return Bessel.K0((double)arguments[0]);
        }
    }
    /// <exclude/>
    public sealed class BesselK1: BaseRealSpecialFunction {
        protected sealed override string GetName() {
            return Special.Literals.BesselK1Name;
        }
        protected sealed override int GetArgumentCount() {
            return 1;
        }
        protected sealed override int GetParameterCount() {
            return 0;
        }

        protected sealed override object DoCalculate(object[] parameters, object[] arguments) {
            // Unboxes the argument in the same way as the other Bessel classes, so a boxed double
            // is required here too.
            return Bessel.K1((double)arguments[0]);
        }
    }
    /// <exclude/>
    public sealed class LegendrePn: BaseRealSpecialFunction {
        /// <summary>
        /// Polynomial evaluator that is set once in the constructor and reused for every evaluation
        /// on this instance.
        /// </summary>
        private LegendrePolynomialI calculator;

        /// <summary>
        /// Both Legendre classes report "P" and differ only in parameter count: one here, against
        /// two in LegendrePnm. This matches the two derivative rules, which also use "P".
        /// </summary>
        protected sealed override string GetName() {
            return "P";
        }
        protected sealed override int GetArgumentCount() {
            return 1;
        }
        protected sealed override int GetParameterCount() {
            return 1;
        }

        /// <summary>
        /// The degree arrives as a boxed double. It is passed to the Utilities checks before the
        /// explicit int cast, which truncates toward zero, so 3.0 becomes degree 3.
        /// </summary>
        protected sealed override object DoCalculate(object[] parameters, object[] arguments) {
            double n = (double)parameters[0];
            Utilities.CheckNonnegativeArgument(n, Name);
            Utilities.CheckIntegerArgument(n, Name);

            int para = (int)n;
            double result = calculator.Pn(para, (double)arguments[0]);

            return result;
        }

        public LegendrePn() {
            calculator = new LegendrePolynomialISimple();
        }
    }
    /// <exclude/>
    public sealed class LegendrePnm: BaseRealSpecialFunction {
        private LegendrePolynomialI calculator;

        protected sealed override string GetName() {
            return "P";
        }
        protected sealed override int GetArgumentCount() {
            return 1;
        }
        protected sealed override int GetParameterCount() {
            return 2;
        }

        /// <summary>
        /// n and m each go through the same two checks, n first, before both are cast to int and
        /// passed to Pnm as degree and order.
        /// </summary>
        protected sealed override object DoCalculate(object[] parameters, object[] arguments) {
            double n = (double)parameters[0];
            double m = (double)parameters[1];

            Utilities.CheckNonnegativeArgument(n, Name);
            Utilities.CheckIntegerArgument(n, Name);
            Utilities.CheckNonnegativeArgument(m, Name);
            Utilities.CheckIntegerArgument(m, Name);

            int para1 = (int)n;
            int para2 = (int)m;

            double result = calculator.Pnm(para1, para2, (double)arguments[0]);

            return result;
        }

        /// <summary>
        /// Uses the same calculator type as LegendrePn, and each instance gets its own.
        /// </summary>
        public LegendrePnm() {
            calculator = new LegendrePolynomialISimple();
        }
    }
}
