/*
 * Plain holders for save metadata: a version string, and data statistics made of a root type name,
 * an object count and a type count. Attributes is a memberless abstract base.
 */
using System;

namespace TALBERO.Saving
{
	public abstract class Attributes
	{
		protected Attributes()
		{			
		}
	}
	
	public class VersionAttributes: Attributes
	{
		private static VersionAttributes defaultVersion;
		
		public string Version { get; set; }
		
		public VersionAttributes()
		{			
		}
		
		public VersionAttributes(string version)
		{	
			Version = version;	
		}
		
		/// <summary>
		/// Builds the shared "VERSION 0.0.00" instance once. Version has a public setter, so a
		/// change made through DefaultVersion is seen by every caller.
		/// </summary>
		static VersionAttributes()
		{	
			defaultVersion = new VersionAttributes("VERSION 0.0.00");
		}

		public static VersionAttributes DefaultVersion
		{
			get { return defaultVersion; }
		}
		
	}
	
	public class DataAttributes: Attributes
	{
		public string RootType { get; set; }
		public ulong TypeCount { get; set; }
		public ulong ObjectCount { get; set; } 
		
		public DataAttributes()
		{			
		}
		
		/// <summary>
		/// The counts arrive as objects then types, which is the reverse of the property order.
		/// </summary>
		public DataAttributes(string rootTypeName, ulong objects, ulong types)
		{
			RootType = rootTypeName;
			ObjectCount = objects;
			TypeCount = types;
		}
					
	}
		
}
