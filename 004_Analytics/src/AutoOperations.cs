/*
 * Builds an operation set by reflection, so new operators and functions need no manual
 * registration. Each refresh starts from a new empty operator set, asks ClassFinder for every
 * descendant of Operator, and adds one instance of each type that is non-abstract and sealed;
 * functions are then handled the same way. The constructor runs this once, and UpdateDefault
 * repeats it, operators first and then functions.
 */
using System;
using System.Collections.Generic;
using NRTE;
using Analytics.Operators;
using Analytics.Functions;
using Analytics.Formulae;
using Analytics.Syntactic;

namespace Analytics
 {
  public class AutoOperations : OperationSet
   {
    protected virtual void UpdateRegisteredOperators()
     {
      // Starting from a new empty set keeps repeated updates from registering the same operator
      // twice.
      RecreateOperators();
      List<Type> types;
      int count = ClassFinder.FindAllDescendants(typeof(Operator), out types);
      if (count > 0)
       {
        for (int i = 0; i < count; i++)
         {
          // Unsealed concrete descendants are skipped as well as abstract ones.
          if (!types[i].IsAbstract && types[i].IsSealed)
           {
            // A null or non-Operator result from instantiation is skipped without an error.
            Operator op = ClassFinder.InstantiateClass(types[i]) as Operator;
            if (op != null)
             {
              operators.Add(op);
             }
           }
         }
       }
     }

    protected virtual void UpdateRegisteredFunctions()
     {
      RecreateFunctions();
      List<Type> types;
      int count = ClassFinder.FindAllDescendants(typeof(Function), out types);
      if (count > 0)
       {
        for (int i = 0; i < count; i++)
         {
          if (!types[i].IsAbstract && types[i].IsSealed)
           {
            Function function = ClassFinder.InstantiateClass(types[i]) as Function;
            if (function != null)
             {
              functions.Add(function);
             }
           }
         }
       }
     }

    /// <summary>
    /// The base constructor has already created empty sets; this call fills them.
    /// </summary>
    public AutoOperations()
     {
      UpdateDefault();
     }

    public override void UpdateDefault()
     {
      UpdateRegisteredOperators();
      UpdateRegisteredFunctions();
     }

   }
 }
