/*
 * Name pairs mapping a primary name to a renamed one, for classes, and for members together with
 * the name of their owning type.
 */
namespace TALBERO.Saving
{
	public abstract class Renamed
	{
		protected string primary;
		protected string renamed;
		
		public Renamed(string primary, string renamed)
		{
			this.primary = primary;
			this.renamed = renamed;
		}
		
		public string PrimaryValue
		{
			get { return primary; }
		}
		
		public string RenamedValue
		{
			get { return renamed; }
		}
	}
	
	public class RenamedClass: Renamed
	{
		public RenamedClass(string primary, string renamed): base(primary,renamed)
		{	
		}
	}
	
	public class RenamedMember: Renamed
	{
		protected string typename;
		
		/// <summary>
		/// typename identifies the type whose member is renamed; the base holds the pair of member
		/// names.
		/// </summary>
		public RenamedMember(string primary, string renamed, string typename): base(primary,renamed)
		{
			this.typename = typename;
		}
		
		public string TypeName
		{
			get { return typename; }
		}
	}
	
}
