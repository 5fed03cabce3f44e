using System;
using System.Linq.Expressions;

namespace TALBERO.Base
{
	/// <summary>
	/// This class handles properties as objects
	/// </summary>
	public static class PropertyExpression
	{
		/// <summary>
		/// Extracts the property's name using a lambda expression.
		/// </summary>
		/// <typeparam name="T">Type of the property.</typeparam>
		/// <param name="propertyExpression">Property expression to check</param>
		/// <returns>The property's name, if it was defined as lambda expression.</returns>

		public static string ExtractPropertyName<T>(this Expression<Func<T>> propertyExpression)
		{
			// The body must be a MemberExpression. For example, () => item.Size gives "Size", and
			// fields work as well as properties.
			return ((MemberExpression)propertyExpression.Body).Member.Name;
		}

		/// <summary>
		/// Extracts the property's name using a lambda expression.
		/// </summary>
		/// <typeparam name="T">Type of the property.</typeparam>
		/// <param name="propertyExpression">Property expression to check</param>
		/// <returns>The property's name, if it was defined as lambda expression.</returns>

		public static string GetName<T>(Expression<Func<T>> propertyExpression)
		{
			// A body that converts a value-type member to object is not a MemberExpression, so the
			// cast throws.
			return propertyExpression.ExtractPropertyName();
		}
	}
}
