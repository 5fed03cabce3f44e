/*
 * Represents a chain of operands joined by logical operators. It ranks at the precedence of And
 * and is tagged as a Logical binary operation. Operand storage, dependence checks and operand
 * simplification come from BinaryOperationsExpression.
 */
using System.Collections.Generic;
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
    /// <summary>
    /// A logical expression.
    /// </summary>
    public class LogicalExpression : BinaryOperationsExpression
    {
        protected override int GetPrecedence()
        {
            int result = Utilities.GetOperatorPrecedence(OperatorType.And);
            return result;
        }

        protected override BinaryOperationType GetBinaryType()
        {
            return BinaryOperationType.Logical;
        }

        public LogicalExpression(string aValue, List<string> theOperators, List<BaseExpression> theOperands)
            : base(aValue, theOperators, theOperands)
        { 
        }

        public override BaseExpression Derivative(DerivativeContext context, string vName)
        {
            // A logical expression is constant with respect to a variable it does not mention, so
            // its derivative is zero. Otherwise it has no derivative and throws.
            if (!DependsOn(vName)) return LiteralExpression.Zero;
            else throw new OperationsDerivativeException(GetBinaryType());
        }

        /// <summary>
        /// Simplifies logical expression.
        /// </summary>
        public override void Simplify()
        {
            SimplifyOperands();
        }
    }
}
