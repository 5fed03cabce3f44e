/*
 * Abstract boolean binary operator whose kind is sealed to Lessorequal, so no subclass can report
 * another kind.
 */
using Analytics.Derivatives;
using Analytics.Syntactic;
using Analytics.Computation;

namespace Analytics.Operators
{
	public abstract class GenericLessoreequalOperator<Operand1Type,Operand2Type>: GenericBinaryBooleanOperator<Operand1Type,Operand2Type>
	{
		protected sealed override OperatorType GetOperatorType()
		{
			return OperatorType.Lessorequal;
		}
	}
}
