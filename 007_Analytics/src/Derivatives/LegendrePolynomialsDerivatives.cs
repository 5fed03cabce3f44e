/*
 * Gives symbolic derivative rules for the Legendre polynomials P with one parameter, the degree n,
 * and the associated functions P with two parameters, n and m. Both rules use the function name
 * "P". Each builds its result from a recurrence that raises the degree to n+1, keeping the
 * parameters as expressions rather than numbers.
 */
using Analytics.Syntactic;

namespace Analytics.Derivatives {
    /// <exclude/>
    public sealed class LegendrePnDerivative: ParametricFunctionalDerivative {
        protected sealed override string GetFunctionName() {
            return "P";
        }
        /// <summary>
        /// Builds (n+1)/(x²−1)·(P(n+1,x) − x·P(n,x)). For n = 1 this is 2/(x²−1)·((3x²−1)/2 − x²) =
        /// 1, which is the derivative of P1 = x.
        /// </summary>
        protected sealed override BaseExpression BaseDerivative(BaseExpression parameter, BaseExpression argument) {
            var np = SumExpression.MakeSum(parameter, LiteralExpression.Unit);
            var xx = SumExpression.MakeDifference(PowerExpression.MakeSquare(argument), LiteralExpression.Unit);

            var m1 = ProductExpression.MakeDivision(np, xx);

            var m2v1 = FunctionExpression.CreateParametric("P", np, argument);
            var m2v2 = FunctionExpression.CreateParametric("P", parameter, argument);
            var m2v3 = ProductExpression.MakeProduct(argument, m2v2);
            var m2 = SumExpression.MakeDifference(m2v1, m2v3);

            var ret = ProductExpression.MakeProduct(m1, m2);
            return ret;
        }
    }
    /// <exclude/>
    public sealed class LegendrePnmDerivative: BiparametricFunctionalDerivative {
        protected sealed override string GetFunctionName() {
            return "P";
        }
        /// <summary>
        /// Builds ((n+1−m)·P(n+1,m,x) − (n+1)·x·P(n,m,x))/(x²−1). With m = 0 this reduces to the
        /// one-parameter rule above.
        /// </summary>
        protected sealed override BaseExpression BaseDerivative(BaseExpression parameter1, BaseExpression parameter2, BaseExpression argument) {
            var n_pomm = SumExpression.MakeSum(parameter1, LiteralExpression.Unit);
            var n_pomm_mm = SumExpression.MakeDifference(n_pomm, parameter2);
            var xx = SumExpression.MakeDifference(PowerExpression.MakeSquare(argument), LiteralExpression.Unit);
            var m2f1 = ProductExpression.MakeProduct(n_pomm_mm, FunctionExpression.CreateBiparametric("P", n_pomm, parameter2, argument));
            var m2f2 = ProductExpression.MakeProduct(ProductExpression.MakeProduct(n_pomm, argument), FunctionExpression.CreateBiparametric("P", parameter1, parameter2, argument));

            var m2 = SumExpression.MakeDifference(m2f1, m2f2);

            var ret = ProductExpression.MakeDivision(m2, xx);
            return ret;
        }
    }
}
