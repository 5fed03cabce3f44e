/*
 * Describes a change of a stored type from a primary type to a new one, along with a ConvertData
 * for the values. The member variant also names the owning type and the member.
 */
using System;

namespace TALBERO.Saving
{
	public abstract class TypeChanged
	{		
		protected Type primarytype;
		protected Type newtype;	
        /// <summary>
        /// Kept only in a protected field, so it is reachable from subclasses alone.
        /// </summary>
        protected ConvertData convert;
		
		public TypeChanged(Type primarytype, Type newtype, ConvertData convert)
		{
			this.primarytype = primarytype;
			this.newtype = newtype;
            this.convert = convert;
		}
		
		public Type PrimaryType
		{
			get { return primarytype; }
		}
		
		public Type NewType
		{
			get { return newtype; }	
		}
		
	}
	
	public class MemberTypeChanged: TypeChanged
	{
		protected string typename;
		protected string membername;
		
		/// <summary>
		/// typename and membername identify which member of which type had its type changed.
		/// </summary>
		public MemberTypeChanged(Type primarytype, Type newtype, ConvertData convert,  string typename, string membername)
            : base(primarytype, newtype, convert)
		{
			this.typename = typename;
			this.membername = membername;
		}
		
		public string TypeName
		{
			get { return typename; }
		}
		
		public string MemberName
		{
			get { return membername; }
		}
	}
}
