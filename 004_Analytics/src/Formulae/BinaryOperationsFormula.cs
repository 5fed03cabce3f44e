/*
 * Evaluates a left-to-right chain of binary operations over one more operand than there are
 * operators, so a op0 b op1 c is computed as (a op0 b) op1 c. The constructor checks the counts
 * and threads result types through the chain: each operator's first operand must accept the
 * previous result, and its second operand must accept the next operand formula. Calculate
 * evaluates every operand first and then folds the values through the cached operator delegates.
 */
using System;
using Analytics.Operators;

namespace Analytics.Formulae
 {
  public class BinaryOperationsFormula : StructuredFormula
   {
    protected OperationMethod[] operations;    
    protected Formula[] operands;
    /// <summary>
    /// Value buffers are allocated once in the constructor and refilled on each Calculate.
    /// </summary>
    protected Object[] operandValues;
    protected Object[] operatorOperands;
    protected int operationcount;

    public BinaryOperationsFormula(BinaryOperator[] ops, Formula[] opnds)
     {
      if (opnds == null)
        throw new NULLArgumentException("Binary Operations Formula", "Operands");      
      int opndsCount = Utilities.SafeArrayLength(opnds);
      operationcount = Utilities.SafeArrayLength(ops);
      // For example, two operators need three operands. An empty operator list with exactly one
      // operand is allowed, and the formula then returns that operand's value.
      if (operationcount + 1 != opndsCount)
        throw new OperandCountException(operationcount + 1, opndsCount);
      Type outputtype = opnds[0].ResultType;
      Type inputtype;
      for (int i = 0; i < operationcount; i++)
       {
        inputtype = opnds[i + 1].ResultType;
        if (!Utilities.TypeCompatible(ops[i].Operand1Type, outputtype))
          throw new ArgumentTypeException(ops[i].Operand1Type, outputtype);
        if (!Utilities.TypeCompatible(ops[i].Operand2Type, inputtype))
          throw new ArgumentTypeException(ops[i].Operand2Type, inputtype);
        // For example, if op0 returns Double, then op1's first operand type must be compatible
        // with Double.
        outputtype = ops[i].ReturnType;        
       }
      if (operationcount > 0)
       {
        resultType = ops[operationcount - 1].ReturnType;
        operations = new OperationMethod[ops.Length];
        for (int i = 0; i < ops.Length; i++)
         {
          operations[i] = new OperationMethod(ops[i].Calculate);
         }
        // The two-slot input array is created only when there is at least one operation, and
        // Calculate touches it only inside the loop.
        operatorOperands = new Object[2];
       }
      else
       {
        resultType = opnds[0].ResultType;
       }
      operands = opnds;
      operandValues = new Object[opndsCount];     
     }

    public int OperationCount
     {
      get { return operationcount; }
     }

    public override Object Calculate()
     {
      // All operands are calculated before any operator runs.
      Formula.CalculateArray(operationcount + 1, operands, ref operandValues);
      Object operand = operandValues[0];
      for (int i = 0; i < operationcount; i++)
       {
        // For operands 2, 3, 4 with + then *, operand goes 2, then 5, then 20. The same two-slot
        // array is refilled at each step.
        operatorOperands[0] = operand;
        operatorOperands[1] = operandValues[i + 1];
        operand = operations[i](operatorOperands);
       }
      return operand;
     }

   } 
 }
