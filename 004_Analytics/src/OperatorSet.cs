/*
 * Indexes operators by OperatorType in an array of lists. Slot 0 is left null, and every other
 * kind gets its own list. FindUnary and FindBinary search the requested kind's list in three
 * stages. They first look for an operator whose declared operand types equal the given ones, then
 * take the first compatible one. Finally they wrap a method found by Utilities for those operand
 * types in a runtime operator. A null result means nothing matched.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Analytics.Formulae;
using Analytics.Operators;

namespace Analytics
 {
  public class OperatorSet
   {
    /// <summary>
    /// The index is (int)OperatorType and the length is OperatorCount()+1, so slots 1 to
    /// OperatorCount hold lists. For example, with 5 kinds the array has 6 slots.
    /// </summary>
    protected List<Operator>[] data;

    protected static Operator FindUnaryExact(List<Operator> values, Type operand)
     {
      Operator result = null;
      if (values != null)
       {
        UnaryOperator op;
        for (int i = 0; i < values.Count; i++)
         {
          // Entries that are not unary are skipped, so one kind's list may hold both unary and
          // binary operators.
          op = values[i] as UnaryOperator;
          if (op != null)
           {
            // An exact match compares Type objects for identity, not compatibility.
            if (op.OperandType == operand)
             {
              result = op;
              break;
             }
           }
         }
       }
      return result;
     }

    protected static Operator FindUnaryCompatible(List<Operator> values, Type operand)
     {
      Operator result = null;
      if (values != null)
       {
        UnaryOperator op;
        for (int i = 0; i < values.Count; i++)
         {
          op = values[i] as UnaryOperator;
          if (op != null)
           {
            // The first compatible operator in insertion order wins.
            if (Utilities.TypeCompatible(op.OperandType, operand))
             {
              result = op;
              break;
             }
           }
         }
       }
      return result;
     }

    protected static Operator FindBinaryExact(List<Operator> values, Type operand1, Type operand2)
     {
      Operator result = null;
      if (values != null)
       {
        BinaryOperator op;
        for (int i = 0; i < values.Count; i++)
         {
          op = values[i] as BinaryOperator;
          if (op != null)
           {
            // Both operand types must match exactly.
            if (op.Operand1Type == operand1 && op.Operand2Type == operand2)
             {
              result = op;
              break;
             }
           }
         }
       }
      return result;
     }

    protected static Operator FindBinaryCompatible(List<Operator> values, Type operand1, Type operand2)
     {
      Operator result = null;
      if (values != null)
       {
        BinaryOperator op;
        for (int i = 0; i < values.Count; i++)
         {
          op = values[i] as BinaryOperator;
          if (op != null)
           {
            // Each operand position is checked on its own against its declared type.
            if (Utilities.TypeCompatible(op.Operand1Type, operand1) &&
                Utilities.TypeCompatible(op.Operand2Type, operand2))
             {
              result = op;
              break;
             }
           }
         }
       }
      return result;
     }

    protected virtual void RecreateData()
     {
      if (data != null)
        return;     
      data = new List<Operator>[Utilities.OperatorCount()+1];      
      data[0] = null;
      for (int i = 1; i < data.Length; i++)
       {
        data[i] = new List<Operator>();
       }
     }
    
    public List<Operator> this[OperatorType type]
     {
      get 
       {
        if (data == null)
          return null;
        // There is no range check, so a value outside the array throws IndexOutOfRangeException.
        // Slot 0 returns null.
        return data[(int)type];      
       }
     }

    public OperatorSet()
     {
      RecreateData();
     }

    public void Add(Operator op)
     {
      if (op == null)
        return;
      List<Operator> list = this[op.Type];
      // An operator whose kind maps to a null slot, such as slot 0, is dropped silently.
      if (list == null)
        return;
      list.Add(op);
     }

    public UnaryOperator FindUnary(OperatorType type, Type operand)
     {
      List<Operator> list = this[type];
      // A null list is treated as empty by the finders, so the search falls through to the
      // explicit-operator stage.
      UnaryOperator result = FindUnaryExact(list, operand) as UnaryOperator;
      if (result == null)
       {
        result = FindUnaryCompatible(list, operand) as UnaryOperator;
       }
      if (result == null)
       {
        MethodInfo method = Utilities.GetExplicitUnaryOperator(type, operand);
        if (method != null)
         {
          // The runtime operator is built on every such lookup and is not added to the set, so
          // repeated lookups build it again.
          result = new RuntimeUnaryOperator(type, method);
         }        
       }
      return result;
     }

    public BinaryOperator FindBinary(OperatorType type, Type operand1, Type operand2)
     {
      List<Operator> list = this[type];
      BinaryOperator result = FindBinaryExact(list, operand1, operand2) as BinaryOperator;
      if (result == null)
       {
        result = FindBinaryCompatible(list, operand1, operand2) as BinaryOperator;
       }
      if (result == null)
       {
        MethodInfo method = Utilities.GetExplicitBinaryOperator(type, operand1, operand2);
        if (method != null)
         {
          result = new RuntimeBinaryOperator(type, method);
         }        
       }
      return result;
     }

    /// <summary>
    /// Clear leaves a new array with empty lists, not a null array.
    /// </summary>
    public void Clear()
     {
      data = null;
      RecreateData();
     }

    public String Print()
     {
      String result = String.Empty;
      if (data != null)
       {
        List<Operator> operators;
        // Operators print in numeric OperatorType order and then in insertion order within each
        // kind.
        for (int i = 0; i < data.Length; i++)
         {
          operators = data[i];
          if (operators != null)
           {
            for (int j = 0; j < operators.Count; j++)
              result += operators[j].ToString() + Environment.NewLine;
           }
         }
       }
      return result;
     }

   }
 }
