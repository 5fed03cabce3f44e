/*
 * Abstract base for expressions built from a single text value, passed straight to BaseExpression.
 */
using Analytics.Derivatives;
using Analytics.Computation;

namespace Analytics.Syntactic
{
	public abstract class SimpleExpression:BaseExpression
	{
		public SimpleExpression(string aValue):base(aValue)
		{
		}
	}
}
