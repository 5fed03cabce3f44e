/*
 * Wraps a typed delegate as a UnaryOperator whose kind is chosen at construction. Operand and
 * return types come from the generic arguments, and Operation casts the operand before calling the
 * delegate.
 */
using System;
using Analytics.Syntactic;
using Analytics.Derivatives;
using Analytics.Computation;

namespace Analytics.Operators
{
	public class GenericRuntimeUnaryOperator<OperandType,ReturnType>: UnaryOperator
	{
		protected OperatorType operatorType;

		protected GenericUnaryOperation<OperandType,ReturnType> operation;

		protected sealed override OperatorType GetOperatorType()
		{
			return operatorType;
		}

		protected sealed override Type GetOperandType()
		{
			return typeof(OperandType);
		}

		protected sealed override Type GetReturnType()
		{
			return typeof(ReturnType);
		}

		protected sealed override object Operation(object operand)
		{
			// An operand of another type throws InvalidCastException here, before the delegate
			// runs.
			return operation((OperandType) operand);
		}

		public GenericRuntimeUnaryOperator(): base()
		{
		}

		public GenericRuntimeUnaryOperator(OperatorType t,GenericUnaryOperation<OperandType,ReturnType> op)
		{
			operatorType = t;
			operation = op;
		}
	}

}
