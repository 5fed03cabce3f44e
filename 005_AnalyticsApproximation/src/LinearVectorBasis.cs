/*
 * Represents a linear basis over a single vector variable, in which the coefficients and the basis
 * functions each sit in one vector-valued entry. BuildExpression forms the symbolic point product
 * of the first coefficient entry with the first basis function. F computes the same product
 * numerically from the supplied values. The order and dimension fields are read through the
 * overrides, but the constructor shown sets neither.
 */
using System;
using System.Collections.Generic;

using Analytics.Core;
using Analytics.Numerics;
using Analytics.Iterative;
using Analytics.Symbolic;
using Analytics.Syntactic;
using Analytics.Variables;
using Mathematics.LA;

namespace Analytics.Approximation
{
    public class LinearVectorBasis : LinearBasis
    {
        protected int order;
        protected int dimension;

        protected override int GetOrder()
        {
            return order;
        }

        protected override int GetDimension()
        {
            return dimension;
        }

        protected override Mathematics.ValueType GetVariableType()
        {
            return Mathematics.ValueType.Vector;
        }

        protected override void BuildExpression()
        {
            // Both operands are built and simplified separately, then joined as a concatenated
            // product whose single operator is the point-product sign. Reconstruct turns the
            // result back into the basis expression string.
            BaseExpression be = BaseExpression.Build(this.coefficients[0]);
            BaseExpression fe = BaseExpression.Build(this.fbasis[0]);
            be.Simplify();
            fe.Simplify();

            List<BaseExpression> exprs = new List<BaseExpression>(new BaseExpression[]{be,fe});
            List<string> ops = new List<string>(new string[]{Utilities.GetOperatorSign(OperatorType.PointProduct)});

            BaseExpression total = BaseExpression.CreateBinaryExpression(Symbols.NotDefinedSign, BinaryOperationType.ConcatenatedProduct, ops, exprs);
            this.expression = total.Reconstruct();
        }

        #region Constructors

        protected LinearVectorBasis()
        {
        }
        #endregion

        public override double F(double[] vValues, double[] cValues)
        {
            // Variable values must be assigned before fformula[0] is calculated, because Calculate
            // evaluates with whatever values are currently assigned.
            this.AssignVariableValues(vValues);
            
            this.AssignCoefficientValues(cValues);

            double[] array = (double[])this.fformula[0].Calculate();

            Vector fVector = new Vector(cValues);
            Vector data = new Vector(array);
            // Multiplying the two Vector objects gives a scalar, which becomes the value of the
            // basis at vValues.
            double ans = fVector * data;

            return ans;
        }
    }
}
