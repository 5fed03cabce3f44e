/*
 * Leaf expression naming a variable: its text is the name, it is never constant, and it depends
 * only on a variable of exactly that name.
 */
using Analytics.Derivatives;
using Analytics.Computation;


namespace Analytics.Syntactic
{
	public class VariableExpression: SimpleExpression
	{
		public VariableExpression(string aValue):base(aValue)
		{
		}

		public string Name
		{
			get
			{
				return value;
			}
		}

		public override string Reconstruct()
		{
			return Name;
		}

		public override bool IsConstant()
		{
			return false;
		}

		public override bool DependsOn(string vName)
		{
			return Name == vName;
		}

		public override BaseExpression Derivative(DerivativeContext context,string vName)
		{
			// The derivative of x with respect to x is Unit; with respect to any other name it is
			// Zero.
			return (DependsOn(vName)) ? LiteralExpression.Unit: LiteralExpression.Zero;
		}

		public override string ToString()
		{
			return "Variable: " + Name;
		}

		public override string Print(int level)
		{
			// Indents two spaces per level, so level 3 prints six spaces before "Variable: x".
			return new string(' ',level * 2) + ToString();
		}
	}

}
