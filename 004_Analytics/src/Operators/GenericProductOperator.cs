/*
 * Abstract special unary operator whose kind is sealed to Product, so no subclass can report
 * another kind.
 */
using Analytics.Derivatives;
using Analytics.Syntactic;
using Analytics.Computation;

namespace Analytics.Operators
{
	public abstract class GenericProductOperator<OperandType,ReturnType>: GenericUnarySpecialOperator<OperandType,ReturnType>
	{
		protected sealed override OperatorType GetOperatorType()
		{
			return OperatorType.Product;
		}
	}
}
