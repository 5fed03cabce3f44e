/*
 * Holds an OperatorSet and a FunctionSet and exposes both. Constructing the object or calling
 * UpdateDefault replaces both with new empty sets. The Recreate methods and UpdateDefault are
 * virtual, so subclasses can fill the sets. Print joins the two listings under headings.
 */
using System;
using System.Collections.Generic;
using NRTE;
using Analytics.Operators;
using Analytics.Functions;
using Analytics.Formulae;

namespace Analytics
 {
  public class OperationSet
   {
    protected OperatorSet operators;
    protected FunctionSet functions;

    /// <summary>
    /// This replaces the set rather than clearing it, so a reference obtained earlier through
    /// Operators still points to the old set.
    /// </summary>
    protected virtual void RecreateOperators()
     {      
      operators = new OperatorSet();
     }

    protected virtual void RecreateFunctions()
     {      
      functions = new FunctionSet();
     }

    protected virtual void RecreateData()
     {      
      RecreateOperators();
      RecreateFunctions();
     }

    /// <summary>
    /// RecreateData is virtual and runs from this constructor, before any subclass constructor body
    /// executes.
    /// </summary>
    public OperationSet() 
     {
      RecreateData(); 
     }

    public List<Function> GetAllFunctions()
     {
      if (functions != null)
        return functions.GetAll();
      return null;
     }

    public OperatorSet Operators
     {
      get { return operators; }
     }

    public FunctionSet Functions
     {
      get { return functions; }
     }

    public virtual void UpdateDefault()
     {
      RecreateData();
     }

    public String Print()
     {
      String result = String.Empty;      
      // The headings are printed even when a set is null.
      result += Environment.NewLine + "Operators: " + Environment.NewLine;      
      if (operators != null)
       {
        result += operators.Print();
       }
      result += Environment.NewLine + "Functions: " + Environment.NewLine;      
      if (functions != null)
       {
        result += functions.Print();
       }
      return result;
     }

   }
 }
