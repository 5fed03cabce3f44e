/*
 * Abstract special unary operator whose kind is sealed to Integral, so no subclass can report
 * another kind.
 */
using Analytics.Derivatives;
using Analytics.Syntactic;
using Analytics.Computation;

namespace Analytics.Operators
{
	public abstract class GenericIntegralOperator<OperandType,ReturnType>: GenericUnarySpecialOperator<OperandType,ReturnType>
	{
		protected sealed override OperatorType GetOperatorType()
		{
			return OperatorType.Integral;
		}
	}
}
