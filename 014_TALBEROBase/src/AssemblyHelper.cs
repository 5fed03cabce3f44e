using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;

namespace TALBERO.Base
{
  /// <summary>
  /// Assembly load manager helps load new assembly and add it classes to class manager
  /// </summary>
  public static class AssemblyLoadManager
  {
    /// <summary>
    /// List of registered managers
    /// </summary>
    private static List<ClassManager> registeredManagers = new List<ClassManager>();

    /// <summary>
    /// Register class manager for class adding
    /// </summary>
    /// <param name="manager"></param>
    public static void RegisterClassManager(ClassManager manager)
    {
      // A manager is registered only once, so classes are not added twice.
      if (registeredManagers.IndexOf(manager) < 0)
        registeredManagers.Add(manager);
    }

    /// <summary>
    /// Unregister class manager
    /// </summary>
    /// <param name="manager"></param>
    public static void UnregisterClassManager(ClassManager manager)
    {
      registeredManagers.Remove(manager);
    }

    /// <summary>
    /// Add assembly classes to all registered managers
    /// </summary>
    /// <param name="assembly">Using assembly</param>
    /// <param name="addAbstractClasses">True if need add abstract classes</param>
    private static void AddClassesFromAssembly(Assembly assembly, bool addAbstractClasses)
    {
      foreach (ClassManager classManager in registeredManagers)
      {
        classManager.AddAssemblyClasses(assembly, addAbstractClasses);
      }
    }

    /// <summary>
    /// Load assembly from file
    /// </summary>
    /// <param name="filePath">Assembly path</param>
    /// <param name="addAbstractClasses">True if need to add abstract classes too</param>
    /// <exception cref="TALBERO.Base.AssemblyLoadException">When a assembly can not be load</exception>
    public static void LoadAssemblyFromFile(string filePath, bool addAbstractClasses)
    {
      Assembly newAssembly = null;
      try
      {
        // LoadFrom failures of any kind are wrapped in AssemblyLoadException with the path in the
        // message.
        newAssembly = Assembly.LoadFrom(filePath);
      }
      catch (Exception ex)
      {
        string message = string.Format(CultureInfo.CurrentCulture, Resources.ImpossiblyLoadAssembly, filePath);

        throw new TALBERO.Base.AssemblyLoadException(message, ex);        
      }

      if (newAssembly != null)
      {
        // Order matters: AssemblyManager types in the assembly run BeforeAssemblyLoaded, then
        // classes go to every registered manager, then AfterAssemblyLoaded runs.
        BeforeAssemblyLoaded(newAssembly);

        AddClassesFromAssembly(newAssembly, addAbstractClasses);

        AfterAssemblyLoaded(newAssembly);
      }
    }

    /// <summary>
    /// Search and execute AssemblyManager classes in assemnly which have a method BeforeAssemblyLoaded()
    /// </summary>
    /// <param name="assembly">Using assembly</param>
    private static void BeforeAssemblyLoaded(Assembly assembly)
    {
      // Get a class types which have a designated subclass
      List<Type> types = ClassManager.GetAssemblySubclasses(assembly, typeof(AssemblyManager));

      if (types != null)
      {
        for (int i = 0; i < types.Count; i++)
        {
          // Create an instance
          AssemblyManager manager = (AssemblyManager)types[i].CreateInstance();

          // Execute method
          if (manager != null)
          {
            manager.BeforeAssemblyLoaded();
          }
        }
      }
    }

    /// <summary>
    /// Search and execute AssemblyManager classes in assemnly which have a method AfterAssemblyLoaded()
    /// </summary>
    /// <param name="assembly">Using assembly</param>
    private static void AfterAssemblyLoaded(Assembly assembly)
    {
      // Get a class types which have a designated subclass
      List<Type> types = ClassManager.GetAssemblySubclasses(assembly, typeof(AssemblyManager));

      if (types != null)
      {
        for (int i = 0; i < types.Count; i++)
        {
          // Create an instance
          AssemblyManager manager = (AssemblyManager)types[i].CreateInstance();

          // Execute method
          if (manager != null)
          {
            manager.AfterAssemblyLoaded();
          }
        }
      }
    }
  }

  [Serializable]
  public class AssemblyLoadException : Exception
  {
    public AssemblyLoadException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public AssemblyLoadException(string message) : base(message)
    {
    }

    public AssemblyLoadException()
    {
    }

    protected AssemblyLoadException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
  }
}
