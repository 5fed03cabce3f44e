/*
 * Stores functions grouped by name, so overloads that share a name live in one list in insertion
 * order. FindFunction looks up the name and prefers an overload whose parameter and argument types
 * equal the requested ones. Failing that, it takes the first overload whose declared types are
 * compatible with the requested ones. A null result means the name is unknown or no overload fits.
 * GetAll and Print flatten every group.
 */
using System;
using System.Collections.Generic;
using Analytics.Functions;

namespace Analytics
 {
  public class FunctionSet
   {     
    protected Dictionary<String, List<Function>> data;

    /// <summary>
    /// This does nothing when the dictionary exists, so Clear must null it first to get a new one.
    /// </summary>
    protected virtual void RecreateData()
     {
      if (data != null)
        return;
      data = new Dictionary<String, List<Function>>();
     }

    protected static Function FindExact(List<Function> values, Type[] parameters, Type[] arguments)
     {
      Function result = null;
      if (values != null)
       {
        int count = values.Count;
        Function function;
        for (int i = 0; i < count; i++)
         {
          function = values[i];
          // A match needs both type lists to be equal. The first match in list order is returned.
          if (Utilities.TypesEqual(parameters, function.ParameterTypes))
            if (Utilities.TypesEqual(arguments, function.ArgumentTypes))
             {
              result = function;
              break;
             }          
         }
       }
      return result;
     }

    /// <summary>
    /// The first compatible overload in insertion order wins, even if a later one fits more
    /// closely.
    /// </summary>
    protected static Function FindCompatible(List<Function> values, Type[] parameters, Type[] arguments)
     {
      Function result = null;
      if (values != null)
       {
        int count = values.Count;
        Function function;
        for (int i = 0; i < count; i++)
         {
          function = values[i];
          // Declared types are passed first and requested types second, the same order the formula
          // constructors use for their checks.
          if (Utilities.TypesCompatible(function.ParameterTypes, parameters))
            if (Utilities.TypesCompatible(function.ArgumentTypes, arguments))
             {
              result = function;
              break;
             }          
         }
       }
      return result;
     }

    public List<Function> this[String index]
     {
      get 
       {
        // A null name returns null instead of reaching the dictionary, which throws on a null key.
        if (data == null || index == null)
          return null;
        List<Function> result;
        data.TryGetValue(index, out result);
        return result;
       }     
     }

    public FunctionSet()
     {
      RecreateData();
     }

    public void Add(Function x)
     {
      if (x == null)
        return;
      RecreateData();
      List<Function> list;
      // x.Name is the key, so it must not be null.
      if (data.TryGetValue(x.Name, out list))
       {          
        // Adding the same function object twice leaves it in the list twice.
        list.Add(x);          
       }
      else
       {                               
        list = new List<Function>();
        list.Add(x);
        data.Add(x.Name, list);
       }
     }

    public Function FindFunction(String name, Type[] parameters, Type[] arguments)
     {
      List<Function> list = this[name];
      if (list == null)
        return null;
      Function result = FindExact(list, parameters, arguments);
      if (result == null)
       {
        result = FindCompatible(list, parameters, arguments);
       }
      return result;
     }

    public void Clear()
     {
      data = null;
      RecreateData();
     }

    public List<Function> GetAll()
     {
      List<Function> result = null;
      if (data != null)
       {
        result = new List<Function>();
        List<Function> list;
        // Groups come out in the dictionary's enumeration order, not in insertion order by name.
        foreach (String key in data.Keys)
         {
          list = data[key];
          if (list != null)
           {
            for (int i = 0; i < list.Count; i++)
             {
              result.Add(list[i]);
             }
           }
         }
       }
      return result;
     }

    public String Print()
     {
      String result = String.Empty;
      if (data != null)
       {
        List<Function> list;
        foreach (String key in data.Keys)
         {
          list = data[key];
          if (list != null)
           {
            for (int i = 0; i < list.Count; i++)
             {
              // Each function goes on its own line, and groups follow each other without
              // separators.
              result += list[i].ToString() + Environment.NewLine;
             }
           }
         }
       }
      return result;
     }

   }
 }
