/*
 * Represents a chain of operands joined by relational operators. It ranks at the precedence of
 * Greater and is tagged as a Relational binary operation. All other behaviour comes from
 * BinaryOperationsExpression.
 */
using System.Collections.Generic;
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
    /// <summary>
    /// Representation of a relational expression.
    /// </summary>
    public class RelationalExpression : BinaryOperationsExpression
    {
        protected override int GetPrecedence()
        {
            int result = Utilities.GetOperatorPrecedence(OperatorType.Greater);
            return result;
        }

        protected override BinaryOperationType GetBinaryType()
        {
            return BinaryOperationType.Relational;
        }

        public RelationalExpression(string aValue, List<string> theOperators, List<BaseExpression> theOperands)
            : base(aValue, theOperators, theOperands)
        { 
        }

        public override BaseExpression Derivative(DerivativeContext context, string vName)
        {
            // The derivative is zero only when vName does not occur. Any dependence throws,
            // because a comparison has no derivative.
            if (!DependsOn(vName)) return LiteralExpression.Zero;
            else throw new OperationsDerivativeException(GetBinaryType());
        }

        public override void Simplify()
        {
            SimplifyOperands();
        }
    }
}
