/*
 * Declares an empty abstract class with only a parameterless constructor.
 */
namespace Physics.Units
{
	public abstract class PhysicalProperty
	{
		public PhysicalProperty()
		{
		}
	}
}
