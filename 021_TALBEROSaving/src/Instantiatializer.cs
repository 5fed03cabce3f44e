/*
 * Creates instances for the reader: a registry maps types to creator functions. Types without a
 * creator are built with Activator.CreateInstance, which also accepts non-public parameterless
 * constructors. The shared Global instance starts with the creators from StreamCreators.
 */
using System;
using System.Collections.Generic;

namespace TALBERO.Saving
{
  public class Creator
  {
    protected Type classType;
    /// <summary>
    /// Called with no arguments to produce a new instance of classType.
    /// </summary>
    protected CreateFunction create; 
    
    public Creator(Type type, CreateFunction func)
    {
      classType = type;
      create = func;
    }

    public CreateFunction Create { get { return create; } }
    public Type ClassType { get { return classType; } }
  }

  public class Instantiatializer
  {
    protected Dictionary<Type, Creator> creators;
    /// <summary>
    /// A failing entry, such as a duplicate type, is skipped so the rest still register.
    /// </summary>
    protected virtual void AddCreators(List<Creator> list)
    {
      for (int index = 0; index < list.Count; index++)
      {
        try
        {
          AddCreator(list[index]);
        }
        catch (Exception E)
        {
        }
      }
    }
    protected virtual void AddStandardCreators()
    {
      List<Creator> list = StreamCreators.GetCreators();
      AddCreators(list);
    }
    public Instantiatializer()
    {
      creators = new Dictionary<Type, Creator>();
      AddStandardCreators();
    }
    private static Instantiatializer global = new Instantiatializer();
    public static Instantiatializer Global { get { return global; } }
    /// <summary>
    /// Any exception, for example from a type with no parameterless constructor, gives false with a
    /// null instance.
    /// </summary>
    public virtual bool Instantiate(TypeDescriptor t, out object instance)
    {
      instance = null;
      bool result = false;
      try
      {

        if (creators.ContainsKey(t.TargetType) == true)
        {
          Creator creator = creators[t.TargetType];
          instance = creator.Create();
          result = true;
        }
        else
        {
          instance = Activator.CreateInstance(t.TargetType, true);
          result = true;
        }
      }
      catch (Exception E)
      {
      }
      return result;
    }

    public virtual bool ContainsCreator(Type t)
    {
      if (creators == null)
      {
        return false;
      }
      return creators.ContainsKey(t);
    }

    /// <summary>
    /// Throws ArgumentException for a type that is already registered; SetCreator replaces the
    /// entry instead.
    /// </summary>
    public virtual void AddCreator(Creator aCreator)
    {
      if (creators.ContainsKey(aCreator.ClassType) == true)
      {
        throw new ArgumentException("Creator type");
      }
      creators.Add(aCreator.ClassType, aCreator);
    }
    public virtual void SetCreator(Creator aCreator)
    {
      if (creators.ContainsKey(aCreator.ClassType) == true)
      {
        creators.Remove(aCreator.ClassType);
      }
      AddCreator(aCreator);
    }
  }
}
