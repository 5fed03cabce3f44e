/*
 * Abstract typed unary operator whose kind is sealed to Apostrophe, so no subclass can report
 * another kind.
 */
using Analytics.Derivatives;
using Analytics.Syntactic;
using Analytics.Computation;

namespace Analytics.Operators
{
	public abstract class GenericApostropheOperator<OperandType,ReturnType>: GenericUnaryOperator<OperandType,ReturnType>
	{
		protected sealed override OperatorType GetOperatorType()
		{
			return OperatorType.Apostrophe;
		}
	}
}
