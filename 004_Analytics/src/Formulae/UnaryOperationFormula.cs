/*
 * Applies one unary operator to one operand formula. The constructor rejects a null operator or
 * operand, and an operand whose result type the operator cannot accept. It caches the operator's
 * Calculate as a delegate, and Calculate evaluates the operand and passes its value to that
 * delegate.
 */
using System;
using Analytics.Operators;

namespace Analytics.Formulae
 {
  public class UnaryOperationFormula : StructuredFormula
   {
    protected OperationMethod operation;
    protected Formula operand;
    /// <summary>
    /// The one-element input array is reused on every call.
    /// </summary>
    protected Object[] operandValue;

    public UnaryOperationFormula(UnaryOperator op, Formula opnd)
     {
      if (op == null)
        throw new NULLArgumentException("Unary Operation Formula", "Operator");
      if (opnd == null)
        throw new NULLArgumentException("Unary Operation Formula", "Operand");
      if (!Utilities.TypeCompatible(op.OperandType, opnd.ResultType))
        throw new ArgumentTypeException(op.OperandType, opnd.ResultType);
      resultType = op.ReturnType;
      operation = new OperationMethod(op.Calculate);
      operand = opnd;
      operandValue = new Object[1];
     }
    
    public override Object Calculate()
     {
      operandValue[0] = operand.Calculate();
      Object result = operation(operandValue);
      return result;
     }
        
   
   }
 }
