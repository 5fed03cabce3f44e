/*
 * Abstract base for expressions with sub-expressions that supports substituting a variable.
 * Subclasses replace matches inside themselves, and a non-zero count also rewrites the
 * expression's text to record the substitution.
 */
using System;
using System.Collections.Generic;
using Analytics.Derivatives;
using Analytics.Computation;

namespace Analytics.Syntactic
{
	public abstract class StructuredExpression:BaseExpression
	{
		public StructuredExpression(string aValue):base(aValue)
		{
		}

		protected abstract int ReplaceInside(string vName,BaseExpression expr);

		public virtual int Replace(string vName,BaseExpression expr)
		{
			int rCount = ReplaceInside(vName,expr);
			if (rCount > 0)
			{
				// For vName "x" and an expr whose PrimaryValue is "y", the argument is "x", then
				// Symbols.FunctionSign, then "y", wrapped with the old text in a Replace call.
				string wVariable = vName + Symbols.FunctionSign + expr.PrimaryValue;
				value = ExpressionBuilder.BuildFunction("Replace",new List<string>{wVariable},new List<string>{value});
			}
			return rCount;
		}

		public static int ReplaceInList(List<BaseExpression> expressions,string vName,BaseExpression expr)
		{
			// A null or empty list yields zero replacements.
			if (expressions == null || expressions.Count == 0) return 0;
			int rCount = 0;
			int gCount = expressions.Count;
			for(int i=0; i < gCount; i++)
			{
				// Structured elements recurse and add their own counts; matching variables are
				// swapped in place for the same expr instance, and other elements are skipped.
				StructuredExpression el = expressions[i] as StructuredExpression;
				if (el != null)
				{
					rCount += el.Replace(vName,expr);
				}
				else
				{
					VariableExpression vl = expressions[i] as VariableExpression;
					if (vl != null && vl.Name == vName)
					{
						expressions[i] = expr;
						rCount++;
					}
				}
			}
			return rCount;
		}
	}

}
