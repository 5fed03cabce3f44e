using System;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TALBERO.Base
{
	/// <summary>
	/// Class for handling registerable classes
	/// </summary>
	public class ClassManager
	{
		#region Private variables

		///<summary>Type of class which clildred should be registered</summary>
		private Type baseType;

		/// <summary>
		/// Find class containing class name 
		/// </summary>
		/// <param name="className">name of the class</param>
		/// <returns>index of class or -1 if not found</returns>
		private int FindClass(string className)
		{
			// Matches on the short Name only, so the first registered type with that name wins.
			for (int i = 0; i < classes.Count; i++)
			{
				if (classes[i].Name == className)
					return i;
			}
			return -1;
		}

		///<summary>List of classes registered</summary>
		private List<Type> classes = new List<Type>();

		#endregion

		/// <summary>
		/// Initialize class manager
		/// </summary>
		public ClassManager()
		{
			// Every instance registers itself with AssemblyLoadManager at construction. Unregister
			// is the counterpart.
			AssemblyLoadManager.RegisterClassManager(this);
		}

		/// <summary>
		/// Add class to list, re-write to add abstract classes
		/// </summary>
		/// <param name="type">type of class to add</param>
		/// <returns>true is class is added, false otherwise</returns>
		protected virtual bool AddClass(Type type)
		{
			// Duplicates are ignored, so repeated registration of one assembly does not add its
			// types twice.
			if (classes.IndexOf(type) < 0)
			{
				classes.Add(type);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Get list of subclasses inheriting type from specifyied base type
		/// </summary>
		/// <param name="assembly"></param>
		/// <param name="baseType">type of base type</param>
		/// <returns>list of found classes, null if error</returns>
		public static List<Type> GetAssemblySubclasses(Assembly assembly, Type baseType)
		{
			List<Type> value = null;
			Type[] types = null;

			try
			{
				types = assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				// Types that failed to load appear as null entries in e.Types. The rest are still
				// scanned, so the result can be partial.
				types = e.Types;
				foreach (Exception exc in e.LoaderExceptions)
				{
					Logger.WriteException(exc);
				}
			}

			if (types != null)
			{
				value = new List<Type>();
				foreach (Type type in types)
				{
					if (type == null)
						continue;
					// IsSubclassOf excludes baseType itself and only follows class inheritance. A
					// type that merely implements baseType as an interface does not match.
					if (type.IsSubclassOf(baseType))
						value.Add(type);
				}
			}

			return value;
		}

		/// <summary>
		/// Add child classes of intefaceType to classes list.
		/// </summary>
		/// <param name="assembly"></param>
		/// <param name="addAbstract">should abstract classes be added</param>
		/// <returns>number of classes added</returns>
		public virtual int AddAssemblyClasses(Assembly assembly, bool addAbstract)
		{
			// baseType is null until RegisterClassHierarchy has set it, so calls made before that
			// add nothing.
			if (assembly == null || baseType == null)
				return 0;

			int count = 0;
			List<Type> found = GetAssemblySubclasses(assembly, baseType);
			if (found != null)
			{
				foreach (Type type in found)
				{
					// inherit is false, so only the type's own attribute counts. Subclasses of an
					// unregisterable type are still registered.
					if (type.GetCustomAttributes(typeof(UnregisterableAttribute), false).Length > 0)
						continue;

					if (addAbstract || !type.IsAbstract)
						if (AddClass(type))
							count++;
				}
			}

			return count;
		}

		/// <summary>
		/// Register class hierarchy starting with specified type, optionally registering abstract classes
		/// </summary>
		/// <param name="rootType">Root type of hierarchy</param>
		/// <param name="addAbstract">Register also all abstract types?</param>
		/// <returns>Number of classes registered</returns>
		public virtual int RegisterClassHierarchy(Type rootType, bool addAbstract)
		{
			// Clearing runs before the null check, so a null root leaves an empty hierarchy. The
			// call is virtual, so derived managers clear their own state too.
			ClearHierarchy();
			baseType = rootType;
			if (baseType == null)
				return 0;

			int count = 0;
			// Only assemblies already loaded at this moment are scanned. The returned count
			// includes only newly added types.
			Assembly[] domainAssemblies = AppDomain.CurrentDomain.GetAssemblies();
			for (int i = 0; i < domainAssemblies.Length; i++)
			{
				count += AddAssemblyClasses(domainAssemblies[i], addAbstract);
			}

			return count;
		}

		/// <summary>
		/// Clear registered hierarchy
		/// </summary>
		protected internal virtual void ClearHierarchy()
		{
			classes.Clear();
		}

		#region Public properties

		/// <summary>
		/// Get base type of hierarchy
		/// </summary>
		public Type BaseType { get { return baseType; } }

		/// <summary>
		/// Number of classes in the hierarchy
		/// </summary>
		public int ClassCount { get { return classes.Count; } }

		/// <summary>
		/// Read-only access to collection of classes in the hierarchy
		/// </summary>
		public ReadOnlyCollection<Type> Classes
		{
			get { return classes.AsReadOnly(); }
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Create new instance of class of a type on a specified index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public virtual object GetInstance(int index)
		{
			if (index < 0 || index >= ClassCount || classes[index].IsAbstract)
				return null;

			return classes[index].CreateInstance();
		}

		/// <summary>
		/// Same checks as GetInstance(int) but not virtual, so overrides of GetInstance do not
		/// affect it.
		/// </summary>
		public object CreateInstance(int index)
		{
			if (index < 0 || index >= ClassCount || classes[index].IsAbstract)
				return null;

			return classes[index].CreateInstance();
		}

		/// <summary>
		/// Create instance of class of supplied type
		/// </summary>
		/// <param name="className">Name of the class</param>
		/// <returns></returns>
		public virtual object GetInstance(string className)
		{
			int index = FindClass(className);
			// An unknown name gives -1, which the range check turns into null.
			return GetInstance(index);
		}

		/// <summary>
		/// Get list of all class names
		/// </summary>
		/// <returns></returns>
		public string[] ClassNames()
		{
			int count = classes.Count;
			string[] result = new string[count];
			for (int i = 0; i < count; i++)
				result[i] = classes[i].Name;

			return result;
		}

		/// <summary>
		/// Unregister this ClassManager instance
		/// </summary>
		public virtual void Unregister()
		{
			AssemblyLoadManager.UnregisterClassManager(this);
		}
		#endregion
	}

	/// <summary>
	/// Class manager handling custom generators registered recursively
	/// </summary>
	class GeneratorManager : ClassManager
	{
		#region Private parameters

		private Type generatedType;

		#endregion Private parameters

		/// <summary>
		/// Add class to Hierarchy - very specific case which allow to add only classGenerators corresponding to managers Type
		/// </summary>
		/// <param name="type">type of class to add</param>
		/// <returns>true is class is added, false otherwise</returns>
		protected override bool AddClass(Type type)
		{
			// Only ClassGenerator subclasses pass. Each candidate is instantiated here just to ask
			// which type it generates.
			if (!type.IsSubclassOf(typeof(ClassGenerator)))
				return false;

			ClassGenerator instance = type.CreateInstance() as ClassGenerator;
			if (instance == null)
				return false;

			Type gt = instance.GeneratedClass();

			// A generator is accepted if it produces generatedType or any subclass of it.
			if (gt != generatedType && !gt.IsSubclassOf(generatedType))
				return false;

			return base.AddClass(type);
		}

		/// <summary>
		/// Create GeneratorManager instance for specific Type
		/// </summary>
		/// <param name="generated"></param>
		internal GeneratorManager(Type generated)
		{
			// This must be set before registration, because the AddClass override filters on it.
			generatedType = generated;
			// With addAbstract false, abstract generators are skipped before AddClass is reached.
			RegisterClassHierarchy(typeof(ClassGenerator), false);
		}
	}

	/// <summary>
	/// Manager for dynamic creation of object
	/// Objects are created from a specified hierarchy
	/// This hierarchy can be changed during application life
	/// </summary>
	public class DynamicClassManager : ClassManager
	{
		/// <summary>
		/// Manager for custom generators
		/// </summary>
		private GeneratorManager generatorsManager = null;

		/// <summary>
		/// Default constructor
		/// </summary>
		public DynamicClassManager()
			: base()
		{
		}

		/// <summary>
		/// Clear registered hierarchy. This will also clear generators hierarchy!
		/// </summary>
		protected internal override void ClearHierarchy()
		{
			// The base RegisterClassHierarchy calls this too, so re-registering empties the old
			// generators before they are replaced.
			if (generatorsManager != null)
				generatorsManager.ClearHierarchy();

			base.ClearHierarchy();
		}

		/// <summary>
		/// Register class hierarchy starting with specified type, optionally registering abstract classes
		/// Re-register generators as well
		/// </summary>
		/// <param name="rootType">Root type of hierarchy</param>
		/// <param name="addAbstract">Register also all abstract types?</param>
		/// <returns>Number of classes registered</returns>
		public override int RegisterClassHierarchy(Type rootType, bool addAbstract)
		{
			int res = base.RegisterClassHierarchy(rootType, addAbstract);
			// The old generator manager is unregistered first, so it does not stay registered
			// after being replaced.
			if (generatorsManager != null)
				generatorsManager.Unregister();

			generatorsManager = new GeneratorManager(rootType);
			return res;
		}

		/// <summary>
		/// Create instance of class of supplied name. Will try also to generate it.
		/// </summary>
		/// <param name="className">Name of the class</param>
		/// <returns></returns>
		public override object GetInstance(string className)
		{
			// Registered classes take priority. Generators are only consulted when no concrete
			// class has this name.
			object result = base.GetInstance(className);
			if (result != null)
				return result;

			if (generatorsManager != null)
			{
				for (int i = 0; i < generatorsManager.ClassCount; i++)
				{
					// Each call creates a new generator instance. Generators are tried in
					// registration order, and the first non-null result wins.
					ClassGenerator instance = generatorsManager.GetInstance(i) as ClassGenerator;
					if (instance != null)
					{
						result = instance.Generate(className);
						if (result != null)
							return result;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Unregister this manager together with its generators manager
		/// </summary>
		public override void Unregister()
		{
			// The generator manager is unregistered first, because it was registered by its own
			// constructor.
			if (generatorsManager != null)
				generatorsManager.Unregister();

			base.Unregister();
		}
	}
}
