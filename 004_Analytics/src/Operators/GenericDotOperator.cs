/*
 * Abstract typed binary operator whose kind is sealed to Dot, so no subclass can report another
 * kind.
 */
using Analytics.Derivatives;
using Analytics.Syntactic;
using Analytics.Computation;

namespace Analytics.Operators
{
	public abstract class GenericDotOperator<Operand1Type,Operand2Type,ReturnType>: GenericBinaryOperator<Operand1Type,Operand2Type,ReturnType>
	{
		protected sealed override OperatorType GetOperatorType()
		{
			return OperatorType.Dot;
		}
	}
}
