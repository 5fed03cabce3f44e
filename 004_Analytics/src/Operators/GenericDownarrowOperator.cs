/*
 * Abstract special binary operator whose kind is sealed to Downarrow, so no subclass can report
 * another kind.
 */
using Analytics.Derivatives;
using Analytics.Syntactic;
using Analytics.Computation;

namespace Analytics.Operators
{
	public abstract class GenericDownarrowOperator<Operand1Type,Operand2Type,ReturnType>: GenericBinarySpecialOperator<Operand1Type,Operand2Type,ReturnType>
	{
		protected sealed override OperatorType GetOperatorType()
		{
			return OperatorType.Downarrow;
		}
	}
}
