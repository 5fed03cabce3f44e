/*
 * Wraps a reflected method as a BinaryOperator: the constructor reads both operand types and the
 * return type from the method's signature, and Operation invokes the method with the two operands.
 */
using System;
using System.Reflection;
using Analytics.Syntactic;
using Analytics.Derivatives;
using Analytics.Computation;

namespace Analytics.Operators
{
	public class RuntimeBinaryOperator: BinaryOperator
	{
		protected OperatorType	operatorType;
		protected Type			operand1Type;
		protected Type			operand2Type;
		protected Type			returnType;

		protected MethodInfo	operation;

		protected sealed override OperatorType GetOperatorType()
		{
			return operatorType;
		}

		protected sealed override Type GetOperand1Type()
		{
			return operand1Type;
		}

		protected sealed override Type GetOperand2Type()
		{
			return operand2Type;
		}

		protected sealed override Type GetReturnType()
		{
			return returnType;
		}

		protected sealed override object Operation(object operand1,object operand2)
		{
			try
			{
				// The null target means the method must be static; operands are passed in declared
				// parameter order.
				object res = operation.Invoke(null,new object[] {operand1,operand2});
				return res;
			}
			catch(Exception e)
			{
				// Reflection wraps exceptions thrown by the invoked method, so the inner exception
				// is rethrown to give callers the method's own error; exceptions without one pass
				// through unchanged.
				if (e.InnerException != null) throw e.InnerException;
				else throw;
			}
		}

		public RuntimeBinaryOperator(): base()
		{
		}

		public RuntimeBinaryOperator(OperatorType t,MethodInfo op)
		{
			operatorType = t;

			ParameterInfo[] pars = op.GetParameters();
			int parCount = Utilities.SafeArrayLength(pars);
			// Only a method with exactly two parameters is accepted; a three-parameter method
			// throws ParameterCountException(2,3).
			if (parCount != 2) throw new ParameterCountException(2,parCount);

			operation = op;
			operand1Type = pars[0].ParameterType;
			operand2Type = pars[1].ParameterType;

			returnType = op.ReturnType;
		}
	}

}
