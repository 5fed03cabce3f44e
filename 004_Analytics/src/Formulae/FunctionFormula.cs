/*
 * Binds a Function to formulas for its parameters and its arguments, which are two separately
 * typed lists. The constructor first checks each list's length and result types against the
 * function's declared signature. Calculate evaluates both lists into reused value arrays and
 * passes the arrays to the function's Calculate delegate.
 */
using System;
using System.Collections.Generic;
using Analytics.Functions;

namespace Analytics.Formulae
 {
  public class FunctionFormula : StructuredFormula
   {
    protected FunctionMethod function;
    protected int parametercount;
    protected int argumentcount;
    protected Formula[] parameters;
    protected Formula[] arguments;
    protected Object[] parameterValues;
    protected Object[] argumentValues;
    
    public FunctionFormula(Function f, List<Formula> prms, List<Formula> args)
     {
      if (f == null)
        throw new NULLArgumentException("Function Formula", "Function");
      parametercount = f.ParameterCount;
      argumentcount  = f.ArgumentCount;
      Type[] prmTypes = Formula.GetResultTypes(prms);
      Type[] argTypes = Formula.GetResultTypes(args);
      int prmscount = Utilities.SafeArrayLength(prmTypes);
      int argscount = Utilities.SafeArrayLength(argTypes);
      if (prmscount != parametercount)
        throw new ParameterCountException(parametercount, prmscount);
      if (argscount != argumentcount)
        throw new ArgumentCountException(argumentcount, argscount);
      Type l, c;
      // On failure, the out values l and c carry the mismatching type pair into the exception.
      // Parameters are checked before arguments.
      if (!Utilities.TypesCompatible(f.ParameterTypes, prmTypes, out l, out c))
        throw new ParameterTypeException(l, c);
      if (!Utilities.TypesCompatible(f.ArgumentTypes, argTypes, out l, out c))
        throw new ArgumentTypeException(l, c);
      resultType = f.ResultType;
      function = new FunctionMethod(f.Calculate);      
      if (prms != null)
       {
        // The value arrays are allocated once here and overwritten on every Calculate.
        parameterValues = new Object[parametercount];
        parameters = prms.ToArray();
       }
      if (args != null)
       {
        argumentValues = new Object[argumentcount];
        arguments = args.ToArray();
       }
     }   
    
    public override Object Calculate()
     {
      // Parameters are evaluated before arguments, and both are evaluated before the function
      // runs.
      Formula.CalculateArray(parametercount, parameters, ref parameterValues);
      Formula.CalculateArray(argumentcount, arguments, ref argumentValues);
      Object result = function(parameterValues, argumentValues);
      return result;
     }
        
   
   }
 }
