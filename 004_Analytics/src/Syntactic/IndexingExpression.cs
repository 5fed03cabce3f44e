/*
 * Represents an array element access as a name plus a list of index subexpressions, with the
 * item's text held as the base value. Substitution, simplification and reconstruction work only on
 * the indexes, through base-class list helpers. Differentiation treats the whole item as one
 * opaque variable.
 */
using System;
using System.Collections.Generic;
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
	/// <summary>
	/// Expression for indexing elements.
	/// </summary>
	public class IndexingExpression : StructuredExpression
	{
		protected string name;
		protected List<BaseExpression> indexes;

		/// <summary>
		/// Substitution reaches only the index subexpressions, never the array name, and returns
		/// the count reported by ReplaceInList.
		/// </summary>
		protected override int ReplaceInside(string vName, BaseExpression expr)
		{
			int result = ReplaceInList(indexes, vName, expr);
			return result;
		}

		public IndexingExpression(string aValue, string aName, List<BaseExpression> theIndexes) : base(aValue)
		{
			name = aName;
			indexes = theIndexes;
		}
		public string Name
		{
			get { return name; }
		}

		public List<BaseExpression> Indexes
		{
			get { return indexes; }
		}

		public int IndexCount
		{
			get
			{
				// A null index list counts as zero, so Print and ToString still work for an item
				// without indexes.
				if (indexes == null) return 0;
				else return indexes.Count;
			}
		}

		public override string Reconstruct()
		{
			List<string> ind = GetReconstructed(indexes);
			string result = ExpressionBuilder.BuildArrayItem(Name, ind);
			return result;
		}

		public override bool IsConstant()
		{
			return false;
		}

		public override bool DependsOn(string vName)
		{
			// The item depends on vName if vName is its full text, its array name, or appears in
			// any index.
			bool result = (value == vName) || (vName == Name) || IsDependant(indexes, vName);
			return result;
		}

		public override BaseExpression Derivative(DerivativeContext context, string vName)
		{
			BaseExpression result;
			// Only the item itself is a differentiable variable: for an item whose value is a[i],
			// differentiating by a[i] gives one.
			if (vName == value)
			{
				result = LiteralExpression.Unit;
			}
			else
			{
				// For any other variable the item depends on, such as a or i, there is no
				// derivative, so this throws.
				if (DependsOn(vName))
				{
					throw new DerivativeException("Indexing expression Derivative is defined by indexed variable only.");
				}
				result = LiteralExpression.Zero;
			}
			return result;
		}

		public override void Simplify()
		{
			SimplifyList(indexes, true);
		}

		public override string ToString()
		{
			string result = "Array Item: " + Name + " Index Count: " + IndexCount.ToString() + " Indexes: " + ExpressionBuilder.BuildArrayIndexes(GetReconstructed(indexes));
			return result;
		}

		public override string Print(int level)
		{
			string lvl = new string(' ', level * 2);
			string result = lvl + "Array Item: " + Name + " Index Count: " + IndexCount.ToString() + Environment.NewLine + lvl + " Indexes: ";
			for(int i = 0; i < IndexCount; i++)
			{
				// Null index entries print as the null symbol at this level's indentation plus two
				// spaces.
				if (indexes[i] != null)
				{
					result += Environment.NewLine + indexes[i].Print(level + 1);
				}
				else
				{
					result += Environment.NewLine + lvl  + "  " + Symbols.NullValue;
				}
			}
			return result;
		}

	}
}
