/*
 * Wraps a reflected method as a UnaryOperator: the constructor reads the operand and return types
 * from the method's signature, and Operation invokes it with the single operand.
 */
using System;
using System.Reflection;
using Analytics.Syntactic;
using Analytics.Derivatives;
using Analytics.Computation;

namespace Analytics.Operators
{
	public class RuntimeUnaryOperator: UnaryOperator
	{
		protected OperatorType	operatorType;
		protected Type			operandType;
		protected Type			returnType;

		protected MethodInfo	operation;

		protected sealed override OperatorType GetOperatorType()
		{
			return operatorType;
		}

		protected sealed override Type GetOperandType()
		{
			return operandType;
		}

		protected sealed override Type GetReturnType()
		{
			return returnType;
		}

		protected sealed override object Operation(object operand)
		{
			try
			{
				// The null target means the method must be static.
				object res = operation.Invoke(null,new object[] {operand});
				return res;
			}
			catch(Exception e)
			{
				// Rethrows the exception the invoked method raised instead of reflection's
				// wrapper; exceptions without an inner one pass through unchanged.
				if (e.InnerException != null) throw e.InnerException;
				else throw;
			}
		}

		public RuntimeUnaryOperator(): base()
		{
		}

		public RuntimeUnaryOperator(OperatorType t,MethodInfo op)
		{
			operatorType = t;

			ParameterInfo[] pars = op.GetParameters();
			int parCount = Utilities.SafeArrayLength(pars);
			// Only a one-parameter method is accepted; a two-parameter method throws
			// ParameterCountException(1,2).
			if (parCount != 1) throw new ParameterCountException(1,parCount);

			operation = op;
			operandType = pars[0].ParameterType;

			returnType = op.ReturnType;
		}
	}

}
