/*
 * Sorts types into hierarchies. BeginClassHierarchy opens one factory per root type.
 * RegisterClasses files each type under the most derived root it is assignable to. GetDescendants
 * collects matches across all factories. Roots must be begun before the classes they should hold
 * are registered, and a type that matches no root is dropped without notice.
 */
using System;
using System.Collections.Generic;

namespace NRTE
{
	/// <summary>
	/// The classes registered under one hierarchy root.
	/// </summary>
	public class ClassFactory
	{
		protected Type fRoot;
		protected List<Type> fClasses = new List<Type>();

		public ClassFactory(Type aRoot)
		{
			fRoot = aRoot;
		}

		public Type Root { get { return fRoot; } }

		public int ClassCount { get { return fClasses.Count; } }

		public Type this[int index] { get { return fClasses[index]; } }

		/// <summary>
		/// Returning false on a duplicate keeps OnClassRegistered from firing twice for one type.
		/// </summary>
		internal bool Register(Type aClass)
		{
			if (fClasses.Contains(aClass))
				return false;
			fClasses.Add(aClass);
			return true;
		}
	}

	/// <summary>
	/// Keeps class hierarchies: each registered class goes into the factory of the nearest root it descends from.
	/// </summary>
	public class ClassAssembly
	{
		protected List<ClassFactory> fFactories = new List<ClassFactory>();

		public Action<Type> OnClassRegistered;
		public Action<Type> OnClassUnregistered;

		public ClassFactory BeginClassHierarchy(Type aRoot)
		{
			ClassFactory result = FindFactory(aRoot);
			if (result == null)
			{
				result = new ClassFactory(aRoot);
				fFactories.Add(result);
			}
			return result;
		}

		public ClassFactory FindFactory(Type aRoot)
		{
			return fFactories.Find(f => f.Root == aRoot);
		}

		public void RegisterClasses(Type[] classes)
		{
			foreach (Type t in classes)
			{
				ClassFactory factory = null;
				// Say Circle derives from Shape and both are roots. A type deriving from Circle
				// matches both, and Circle wins because Circle.IsSubclassOf(Shape) is true.
				// IsSubclassOf is false when the current root is an interface, so an interface
				// root already chosen is not replaced.
				foreach (ClassFactory f in fFactories)
					if (f.Root.IsAssignableFrom(t) && (factory == null || f.Root.IsSubclassOf(factory.Root)))
						factory = f;
				if (factory != null && factory.Register(t) && OnClassRegistered != null)
					OnClassRegistered(t);
			}
		}

		public List<Type> GetDescendants(Type aClass)
		{
			List<Type> result = new List<Type>();
			foreach (ClassFactory f in fFactories)
				for (int i = 0; i < f.ClassCount; i++)
					if (aClass.IsAssignableFrom(f[i]) && !result.Contains(f[i]))
						result.Add(f[i]);
			return result;
		}
	}
}
