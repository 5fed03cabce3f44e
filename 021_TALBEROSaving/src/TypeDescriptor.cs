/*
 * Base for the descriptors that tell the saver how to store a type. The constructor records the
 * Type and parses its name and generic arguments into child descriptors. The text record is built
 * lazily by CreateDataRecord and cached, and both FullName and ToString force it to be built.
 * CreateTypeDescriptor picks the subclass from the type's storage type, and equality compares
 * target types and parameter descriptors recursively.
 */
using System;
using System.Collections.Generic;

namespace TALBERO.Saving
{
  public abstract class TypeDescriptor
  {
    protected Type target;
    protected String name;
    protected List<TypeDescriptor> parameters;
    protected TypeDataRecord typeRecord;

    protected virtual List<TypeDescriptor> GetGenericParameters()
    {
      List<TypeDescriptor> result = null;

      if(target != null && target.IsGenericType) {
        Type[] types = target.GetGenericArguments();

        if(types != null) {
          result = new List<TypeDescriptor>();

          for(int i = 0; i < types.Length; i++) {
            result.Add(CreateTypeDescriptor(types[i]));
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Called from the base constructor, so overrides run before their own class's constructor body
    /// and may rely only on target.
    /// </summary>
    protected virtual void ParseType()
    {
      if(target != null) {
        name = Utilities.ExtractTypeName(target);
        parameters = GetGenericParameters();
      }
    }

    /// <summary>
    /// Each parameter's record is created first because TypeRecord stays null until
    /// CreateDataRecord runs. A type with two generic arguments yields two strings in argument
    /// order, and a type with no arguments yields null rather than an empty list.
    /// </summary>
    protected virtual List<String> GetParameterStrings()
    {
      List<String> result = null;

      if(parameters != null && parameters.Count > 0) {
        result = new List<String>();

        for(int i = 0; i < parameters.Count; i++) {
          parameters[i].CreateDataRecord();
          result.Add(parameters[i].TypeRecord.GetFullString());
        }
      }

      return result;
    }

    protected virtual TypeDataRecord GetDataRecord()
    {
      List<String> paramStrs = GetParameterStrings();
      TypeDataRecord record = new TypeDataRecord(name, paramStrs);
      return record;
    }

    public TypeDescriptor(Type t)
    {
      target = t;
      ParseType();
    }

    public Type TargetType { get { return target; } }

    public virtual Boolean HasInternalTypes()
    {
      return (parameters != null && parameters.Count > 0);
    }

    public virtual List<TypeDescriptor> GetInternalTypes()
    {
      return parameters;
    }

    public List<TypeDescriptor> ParameterDescriptors { get { return parameters; } }
    public int ParameterCount { get { return parameters == null ? 0 : parameters.Count; } }
    public String Name { get { return name; } }
    public String FullName { get { CreateDataRecord(); return typeRecord.GetFullString(); } }

    public abstract StorageType StorageType { get; }

    /// <summary>
    /// Builds the record once; later calls keep the cached one even if the parsed state changes.
    /// </summary>
    public void CreateDataRecord()
    {
      if(typeRecord == null) {
        typeRecord = GetDataRecord();
      }
    }

    public TypeDataRecord TypeRecord { get { return typeRecord; } }

    /// <summary>
    /// Returns null for a null type and for any storage type without a case here. The String case
    /// ignores the argument, since that descriptor always describes String.
    /// </summary>
    public static TypeDescriptor CreateTypeDescriptor(Type type)
    {
      if(type == null) return null;

      StorageType st = Utilities.GetStorageType(type);

      switch (st) {
        case StorageType.Primitive : return new PrimitiveTypeDescriptor(type);
        case StorageType.String: return new StringTypeDescriptor();
        case StorageType.Structured: return new StructuredTypeDescriptor(type);
        case StorageType.Array : return new ArrayTypeDescriptor(type);
        case StorageType.Stream : return new StreamTypeDescriptor(type);
      }

      return null;
    }

    /// <summary>
    /// Parameter descriptors are compared with the overloaded ==, so nested generic arguments are
    /// compared by type recursively rather than by reference.
    /// </summary>
    protected static Boolean ParameterEquals(TypeDescriptor t1, TypeDescriptor t2)
    {
      int p1 = t1.ParameterCount;
      int p2 = t2.ParameterCount;
      Boolean result = (p1 == p2);

      if(result == true) {
        for(int i = 0; i < p1; i++) {
          if (t1.ParameterDescriptors[i] != t2.ParameterDescriptors[i]) {
            result = false;
            break;
          }
        }
      }

      return result;
    }

    /// <summary>
    /// The object casts keep the null checks from calling this operator again. Two error
    /// descriptors match by name alone, and an error descriptor never equals a regular one.
    /// </summary>
    public static Boolean operator == (TypeDescriptor t1, TypeDescriptor t2)
    {
      if((object)t1 == null && (object)t2 == null) return true;
      if ((object)t1 == null || (object)t2 == null) return false;

      if(t1 is ErrorTypeDescriptor && t2 is ErrorTypeDescriptor) {
        return t1.name == t2.name;
      }

      if (t1 is ErrorTypeDescriptor || t2 is ErrorTypeDescriptor) {
        return false;
      }

      return t1.TargetType == t2.TargetType && ParameterEquals(t1, t2);
    }

    public static Boolean operator != (TypeDescriptor t1, TypeDescriptor t2)
    {
      return !(t1 == t2);
    }

    public override Boolean Equals(object obj)
    {
      if(obj is TypeDescriptor) {
        return ((TypeDescriptor)obj) == this;
      } else {
        return false;
      }
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    public override String ToString()
    {
      return FullName;
    }
  }
}
