/*
 * Builds the normal equations of a nonlinear least-squares fit as symbolic strings and solves them
 * with Newton-Raphson. For a scalar basis, it registers the basis parameters, one array variable
 * per data column and the sampled function values as the array F___. For each coefficient, it
 * forms the residual times the derivative of the basis expression with respect to that
 * coefficient. That term is instantiated at each sample index by substituting array items for the
 * variables and F___. The instances are summed into one equation per coefficient. Vector bases
 * throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Analytics.Core;
using Analytics.Symbolic;
using Analytics.Syntactic;
using Analytics.Numerics;
using Analytics.Errors;
using Analytics.Variables;

using Analytics.Nonlinear;

using Mathematics;
using Mathematics.NL;
using Mathematics.LA;

namespace Analytics.Approximation
{
    public class NonlinearLeastSquares : NonlinearApproximator
    {
        protected override NonlinearSolver GetSolver()
        {
            // A new Newton-Raphson solver is created on each call to Approximate.
            return new NewtonRaphsonSolver();
        }

        protected override bool ConstructScalarSystem(NonlinearBasis basis, double[][] vData, double[] fData, out NonlinearSystem system)
        {
            string[] coefficients = basis.Coefficients;
            string[] parameters = basis.Parameters;

            List<Variable> variables = new List<Variable>();
            int len = Utilities.SafeArrayLength(parameters);
            for( int i=0; i<len; ++i )
            {
                Variable v = basis.Parameter(parameters[i]);
                variables.Add(v);
            }

            len = basis.Dimension;

            // Each row of vData is one sample, so column i holds every sampled value of the i-th
            // basis variable.
            Matrix vvalues = new Mathematics.LA.Matrix(vData);

            for (int i = 0; i < len; ++i)
            {
                double[] column = vvalues.GetColumn(i).Data;
                string v = basis.Variables[i];
                RealArrayVariable av = new RealArrayVariable(v, column);
                variables.Add(av);
            }

            // F___ is the array name for the sampled function values. It is also the symbol
            // replaced per sample below, so it must not clash with a basis variable name.
            string fvalue = "F___";
            RealArrayVariable favr = new RealArrayVariable(fvalue, fData);
            variables.Add(favr);

            // F(v,p) = Sum_{Alpha}[(f(v,p)-fdata)*d{f(v,p)}/d{p_j})]
            string basisExpr = basis.Expression;
            Expression fv_p = (Expression)basisExpr;
            Expression ff = (Expression)fvalue;
            Expression E = fv_p - ff;
            
            len = basis.Order;
            string[] expressions = new string[len];

            for (int i = 0; i < len; ++i)
            {
                // The derivative is taken symbolically with respect to coefficient i, which gives
                // the gradient factor of equation i.
                string p = basis.Evaluator.Derivative(basisExpr, coefficients[i]);
                Expression Ep = (Expression)p;
                expressions[i] = (string)(E * Ep);
            }

            // count is the number of samples taken from fData.
            int count = fData.Length;
            List<BaseExpression>[] fx = new List<BaseExpression>[len];
            for (int i = 0; i < len; ++i)
                fx[i] = new List<BaseExpression>();

            int dim = basis.Dimension;

            for (int j = 0; j < count; ++j)
            {               
                // replace indices by constant data
                List<string> indices = new List<string>(new string[] { j.ToString() });
                for (int i = 0; i < len; ++i)
                {
                    // The expression is rebuilt for every sample because the replacement works on
                    // the list in place. A fresh tree keeps one sample's substitutions out of the
                    // next.
                    BaseExpression bexpr = BaseExpression.Build(expressions[i]);
                    List<BaseExpression> exprs = new List<BaseExpression>();
                    exprs.Add(bexpr);

                    int replace = 0;

                    for (int k = 0; k < dim; ++k)
                    {
                        string v = basis.Variables[k];

                        // Each plain variable name becomes that variable's array item at index j.
                        // For j = 2, a variable x becomes the array item of x at index 2.
                        BaseExpression replacement = BaseExpression.Build(ExpressionBuilder.BuildArrayItem(v, indices));
                        replace += StructuredExpression.ReplaceInList(exprs, v, replacement);                        
                    }

                    BaseExpression freplacement = BaseExpression.Build(ExpressionBuilder.BuildArrayItem(fvalue, indices));
                    replace += StructuredExpression.ReplaceInList(exprs, fvalue, freplacement);

                    fx[i].Add(exprs[0]);
                }
            }

            string[] final = new string[len];
            string opp = Utilities.GetOperatorSign(OperatorType.Addition);
            
            for( int i = 0; i<len; ++i )
            {
                // The per-sample terms are joined with addition. With 3 samples, equation i is the
                // sum of 3 instantiated terms.
                final[i] = BinaryOperationsExpression.MakeBinary(fx[i], opp).Reconstruct();
            }

            // The coefficients are the unknowns and the final sums are the equations. The array
            // variables supply the data the equations refer to.
            system = new AnalyticalSystem(coefficients, final, variables.ToArray());

            return true;
        }

        protected override bool ConstructVectorSystem(NonlinearBasis basis, double[][] vData, double[] fData, out NonlinearSystem system)
        {
            throw new NotSupportedException("Vector basis is not supported by nonlinear least squares.");
        }
    }
}
