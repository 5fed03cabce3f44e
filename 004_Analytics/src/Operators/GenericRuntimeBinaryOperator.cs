/*
 * Wraps a typed delegate as a BinaryOperator whose kind is chosen at construction rather than
 * fixed by a subclass. Operand and return types come from the generic arguments, and Operation
 * casts the untyped operands before calling the delegate.
 */
using System;
using Analytics.Syntactic;
using Analytics.Derivatives;
using Analytics.Computation;

namespace Analytics.Operators
{
	public class GenericRuntimeBinaryOperator<Operand1Type,Operand2Type,ReturnType>: BinaryOperator
	{
		protected OperatorType operatorType;

		protected GenericBinaryOperation<Operand1Type,Operand2Type,ReturnType> operation;

		protected sealed override OperatorType GetOperatorType()
		{
			return operatorType;
		}

		protected sealed override Type GetOperand1Type()
		{
			return typeof(Operand1Type);
		}

		protected sealed override Type GetOperand2Type()
		{
			return typeof(Operand2Type);
		}

		protected sealed override Type GetReturnType()
		{
			return typeof(ReturnType);
		}

		/// <summary>
		/// Each operand is cast to its generic type, so an operand of another type throws
		/// InvalidCastException before the delegate runs.
		/// </summary>
		protected sealed override object Operation(object operand1,object operand2)
		{
			return operation((Operand1Type) operand1,(Operand2Type) operand2);
		}

		/// <summary>
		/// Leaves kind and delegate at their defaults; both are protected, so a subclass must set
		/// them before Operation is used.
		/// </summary>
		public GenericRuntimeBinaryOperator(): base()
		{
		}

		public GenericRuntimeBinaryOperator(OperatorType t,GenericBinaryOperation<Operand1Type,Operand2Type,ReturnType> op)
		{
			operatorType = t;
			operation = op;
		}
	}

}
