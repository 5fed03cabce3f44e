/*
 * Abstract special unary operator whose kind is sealed to Sum, so no subclass can report another
 * kind.
 */
using Analytics.Derivatives;
using Analytics.Syntactic;
using Analytics.Computation;

namespace Analytics.Operators
{
	public abstract class GenericSumOperator<OperandType,ReturnType>: GenericUnarySpecialOperator<OperandType,ReturnType>
	{
		protected sealed override OperatorType GetOperatorType()
		{
			return OperatorType.Sum;
		}
	}
}
