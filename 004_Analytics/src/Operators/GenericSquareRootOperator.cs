/*
 * Abstract typed unary operator whose kind is sealed to SquareRoot, so no subclass can report
 * another kind.
 */
using Analytics.Derivatives;
using Analytics.Syntactic;
using Analytics.Computation;

namespace Analytics.Operators

{
	public abstract class GenericSquareRootOperator<OperandType,ReturnType>: GenericUnaryOperator<OperandType,ReturnType>
	{
		protected sealed override OperatorType GetOperatorType()
		{
			return OperatorType.SquareRoot;
		}
	}
}
