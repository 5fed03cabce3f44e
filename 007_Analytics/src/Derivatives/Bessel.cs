using Analytics.Syntactic;

namespace Analytics.Derivatives {
    /// <exclude/>
    public sealed class BesselJ0Derivative: SimpleFunctionalDerivative {
        protected sealed override string GetFunctionName() {
            return Special.Literals.BesselJ0Name;
        }
        /// <summary>
        /// Uses the identity J0' = −J1: the result is a negation node wrapped around a J1 call on
        /// the unchanged argument.
        /// </summary>
        protected sealed override BaseExpression BaseDerivative(BaseExpression argument) {
            return UnaryOperatorExpression.Negate(FunctionExpression.CreateSimple(Special.Literals.BesselJ1Name, argument));
        }
    }
    /// <exclude/>
    public sealed class BesselJ1Derivative: SimpleFunctionalDerivative {
        protected sealed override string GetFunctionName() {
            return Special.Literals.BesselJ1Name;
        }
        /// <summary>
        /// Uses J1'(x) = J0(x) − J1(x)/x, so the same argument expression is passed to both calls
        /// and used as the divisor.
        /// </summary>
        protected sealed override BaseExpression BaseDerivative(BaseExpression argument) {
            return SumExpression.MakeDifference(FunctionExpression.CreateSimple(Special.Literals.BesselJ0Name, argument), ProductExpression.MakeDivision(FunctionExpression.CreateSimple(Special.Literals.BesselJ1Name, argument), argument));
        }
    }
    /// <exclude/>
    public sealed class BesselY0Derivative: SimpleFunctionalDerivative {
        protected sealed override string GetFunctionName() {
            return Special.Literals.BesselY0Name;
        }
        /// <summary>
        /// Same negated form as the J0 rule: Y0' = −Y1.
        /// </summary>
        protected sealed override BaseExpression BaseDerivative(BaseExpression argument) {
            return UnaryOperatorExpression.Negate(FunctionExpression.CreateSimple(Special.Literals.BesselY1Name, argument));
        }
    }
    /// <exclude/>
    public sealed class BesselY1Derivative: SimpleFunctionalDerivative {
        protected sealed override string GetFunctionName() {
            return Special.Literals.BesselY1Name;
        }
        /// <summary>
        /// Same shape as the J1 rule, with Y0 and Y1 in place of J0 and J1.
        /// </summary>
        protected sealed override BaseExpression BaseDerivative(BaseExpression argument) {
            return SumExpression.MakeDifference(FunctionExpression.CreateSimple(Special.Literals.BesselY0Name, argument), ProductExpression.MakeDivision(FunctionExpression.CreateSimple(Special.Literals.BesselY1Name, argument), argument));
        }
    }
    /// <exclude/>
    public sealed class BesselI0Derivative: SimpleFunctionalDerivative {
        protected sealed override string GetFunctionName() {
            return Special.Literals.BesselI0Name;
        }
        /// <summary>
        /// Unlike the J0, Y0 and K0 rules, there is no sign change here: I0' = I1.
        /// </summary>
        protected sealed override BaseExpression BaseDerivative(BaseExpression argument) {
            return FunctionExpression.CreateSimple(Special.Literals.BesselI1Name, argument);
        }
    }
    /// <exclude/>
    public sealed class BesselI1Derivative: SimpleFunctionalDerivative {
        protected sealed override string GetFunctionName() {
            return Special.Literals.BesselI1Name;
        }
        /// <summary>
        /// Same difference form as the J1 and Y1 rules: I1'(x) = I0(x) − I1(x)/x.
        /// </summary>
        protected sealed override BaseExpression BaseDerivative(BaseExpression argument) {
            return SumExpression.MakeDifference(FunctionExpression.CreateSimple(Special.Literals.BesselI0Name, argument), ProductExpression.MakeDivision(FunctionExpression.CreateSimple(Special.Literals.BesselI1Name, argument), argument));
        }
    }
    /// <exclude/>
    public sealed class BesselK0Derivative: SimpleFunctionalDerivative {
        protected sealed override string GetFunctionName() {
            return Special.Literals.BesselK0Name;
        }
        /// <summary>
        /// Negated like J0 and Y0: K0' = −K1.
        /// </summary>
        protected sealed override BaseExpression BaseDerivative(BaseExpression argument) {
            return UnaryOperatorExpression.Negate(FunctionExpression.CreateSimple(Special.Literals.BesselK1Name, argument));
        }
    }
    /// <exclude/>
    public sealed class BesselK1Derivative: SimpleFunctionalDerivative {
        protected sealed override string GetFunctionName() {
            return Special.Literals.BesselK1Name;
        }
        /// <summary>
        /// K1'(x) = −K0(x) − K1(x)/x. The first term is negated here, whereas in the J1, Y1 and I1
        /// rules it is positive.
        /// </summary>
        protected sealed override BaseExpression BaseDerivative(BaseExpression argument) {
            return SumExpression.MakeDifference(UnaryOperatorExpression.Negate(FunctionExpression.CreateSimple(Special.Literals.BesselK0Name, argument)), ProductExpression.MakeDivision(FunctionExpression.CreateSimple(Special.Literals.BesselK1Name, argument), argument));
        }
    }
}
