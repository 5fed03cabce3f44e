/*
 * Indexes the types of loaded assemblies by extracted name, keeping standard types and generic
 * types in separate tables, and keeps wrappers by the Type they wrap. UpdateDomainTypes scans each
 * assembly of the current AppDomain once and remembers the scanned ones, so repeat calls pick up
 * only newly loaded assemblies. The shared Global instance is filled by the static constructor
 * with whatever is loaded when the class is first used.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace TALBERO.Saving
{
  public class TypeRepository
  {
    protected Dictionary<String, Type> standardTypes;
    protected Dictionary<String, Type> genericTypes;
    protected Dictionary<Type, Wrappers.WrapperClass> wrapperTypes;
    protected List<Assembly> usedAssemblies;

    /// <summary>
    /// Primitive and structured types count as standard only when they are neither Nullable nor
    /// generic, including types nested in a generic type. Strings and streams always count, and
    /// every other storage type never does.
    /// </summary>
    private Boolean IsTypeStandard(Type t)
    {
      Boolean result = false;
      StorageType st = Utilities.GetStorageType(t);

      switch (st) {
        case StorageType.Primitive:
          {
            Type nullType;
            result = !Utilities.IsNullable(t, out nullType) && !IsTypeGeneric(t);
            break;
          }
        case StorageType.String :
          result = true;
          break;
        case StorageType.Structured : 
          {
            Type nullType;
            result = !Utilities.IsNullable(t, out nullType) && !IsTypeGeneric(t);
            break;
          }
        case StorageType.Stream : result = true; break;
      }

      return result;
    }

    /// <summary>
    /// Walks outward through the declaring types, so a type nested at any depth inside a generic
    /// type counts as generic.
    /// </summary>
    private Boolean IsTypeGeneric(Type t)
    {
      Boolean result = t.IsGenericType;

      if((!result) && t.IsNested) {
        Type declaringType = t.DeclaringType;
        if(declaringType != null) {
         result = IsTypeGeneric(declaringType);
        }
      }

      return result;
    }

    /// <summary>
    /// String.Compare is culture-sensitive and compares only simple names, not namespaces.
    /// </summary>
    private static int TypeMore(Type t1, Type T2)
    {
      return String.Compare(t1.Name, T2.Name);
    }

    /// <summary>
    /// Returns how many new entries were added. Types are sorted by simple name first, and a name
    /// already present is skipped, so the earliest type in that order wins a shared key. Subclasses
    /// of WrapperClass never enter the standard or generic tables.
    /// </summary>
    protected int UpdateAssemblyTypes(Assembly a)
    {
      int res = 0;

      try {
        Type[] allTypes;
        // An assembly with types that cannot be loaded (their base comes from an assembly the
        // process lacks) still gives the types that load.
        try { allTypes = a.GetTypes(); } catch(ReflectionTypeLoadException e) { allTypes = Array.FindAll(e.Types, t => t != null); }
      
        if(allTypes != null) {
          Array.Sort(allTypes, TypeMore);
          
          for(int i = 0, tot = allTypes.Length; i < tot; i++) {
            // A failure on a single type skips only that type. Any other failure in GetTypes skips
            // the whole assembly, which is still marked as used afterwards.
            try {
              Type t = allTypes[i];
              
              if(t != null) {
                if(t.IsSubclassOf(typeof(Wrappers.WrapperClass))) {
                  if(!t.IsAbstract) {

                  }
                } else {
                  if(Utilities.NeededForSerialization(t)) {
                    Boolean isStandard = IsTypeStandard(t);
                    
                    if(isStandard) {
                      String name = Utilities.ExtractTypeName(t);

                      if(!standardTypes.ContainsKey(name)) {
                        standardTypes.Add(name, t);
                        res++;
                      }
                    } else {
                      Boolean isGeneric = IsTypeGeneric(t);

                      if(isGeneric) {
                        String name = Utilities.ExtractTypeName(t);

                        if(!genericTypes.ContainsKey(name)) {
                          genericTypes.Add(name, t);
                          res++;
                        }
                      }
                    }                
                  }
                }
              }
            } catch(Exception) {
            }
          }
        }
      } catch(Exception) {}

      return res;
    }

    public int UpdateDomainTypes()
    {
      int res = 0;
      Assembly[] currentAssemblies = AppDomain.CurrentDomain.GetAssemblies();

      if(currentAssemblies != null) {
        for(int i = 0, tot = currentAssemblies.Length; i < tot; i++) {
          if(usedAssemblies.IndexOf(currentAssemblies[i]) < 0) {
            res = res + UpdateAssemblyTypes(currentAssemblies[i]);

            usedAssemblies.Add(currentAssemblies[i]);
          }
        }
      }

      return res;
    }

    /// <summary>
    /// Both lookups return null when the name is absent; a null name makes TryGetValue throw
    /// ArgumentNullException.
    /// </summary>
    public Type FindType(String type)
    {
      Type result = null;
      standardTypes.TryGetValue(type, out result);
      return result;
    }

    public Type FindGenericType(String type)
    {
      Type result = null;
      genericTypes.TryGetValue(type, out result);
      return result;
    }

    public Wrappers.WrapperClass FindWrapper(Type target)
    {
      Wrappers.WrapperClass result = null;
      wrapperTypes.TryGetValue(target, out result);
      return result;
    }

    /// <summary>
    /// Replaces any wrapper already set for the same wrapped class; wc must be non-null.
    /// </summary>
    public void SetWrapper(Wrappers.WrapperClass wc)
    {
      Type target = wc.WrappedClass;

      if(wrapperTypes.ContainsKey(target)) {
        wrapperTypes.Remove(target);
      }

      wrapperTypes.Add(target, wc);
    }

    public TypeRepository()
    {
      standardTypes = new Dictionary<string, Type>();
      genericTypes = new Dictionary<string, Type>();
      wrapperTypes = new Dictionary<Type, Wrappers.WrapperClass>();
      usedAssemblies = new List<Assembly>();
    }

    /// <summary>
    /// The field initializer runs before the static constructor body, so global already exists when
    /// UpdateDomainTypes is called on it.
    /// </summary>
    private static TypeRepository global = new TypeRepository();

    static TypeRepository()
    {
      global.UpdateDomainTypes();
    }

    public static TypeRepository Global
    {
      get { return global; }
    }
  }
}
