using System;
using Analytics.Syntactic;

namespace Analytics
{
	/// <summary>
	/// Structure Expression
	/// 
	/// A mutable and immutable wrapper around the BaseExpression class for 
	/// syntactical representation;
	/// 
	/// Immutable string-compatible container
	/// 
	/// Performs casting, products and sums. Helps to simplify expressions by 
	/// their string representation without directly manipulating the string.
	/// 
	/// </summary>
    public struct Expression
    {
        #region Members

		/// <summary>
		/// The represented expression
		/// </summary>
        string data;

		/// <summary>
		/// The syntactic representation
		/// </summary>
        BaseExpression expression;

		/// <summary>
		/// The zero constant
		/// </summary>
		public static readonly Expression Zero;
		/// <summary>
		/// The identity constant
		/// </summary>
		public static readonly Expression Unit;
		/// <summary>
		/// The infinity constant
		/// </summary>
		public static readonly Expression Infinity;
		/// <summary>
		/// The not-a-number constant
		/// </summary>
		public static readonly Expression NaN;
        #endregion

        #region Methods

		/// <summary>
		/// Simplification
		/// </summary>
        void SimplifyExpression()
        {
            // A null tree is skipped, so a default Expression or one built from empty text passes
            // through unchanged.
            if(expression != null)
            {
                // Simplify acts on the tree object itself and nothing is reassigned, so the tree
                // that was handed in is the one that ends up simplified.
                expression.Simplify();
            }
        }

		/// <summary>
		/// Update syntax tree representation from string representation (parses string)
		/// </summary>
        void UpdateExpression()
        {
            // Null and empty text both leave the tree null without calling the parser.
            if(String.IsNullOrEmpty(data))
            {
                expression = null;
            }
            else
            {
                // Whitespace-only text is not caught by the check above and reaches the parser.
                expression = BaseExpression.Build(data);
                // The text is rebuilt from the simplified tree, as for results built by operators.
                SimplifyExpression();
                UpdateData();
            }
        }

		/// <summary>
		/// Updates string representation of syntax tree
		/// </summary>
        void UpdateData()
        {
            // A null tree yields String.Empty rather than null, so operator results never carry
            // null text, unlike default(Expression).
            if(expression == null)
            {
                data = String.Empty;
            }
            else
            {
                // The text is regenerated from the tree, so it shows the simplified form rather
                // than any input text.
                data = expression.Reconstruct();
            }
        }

		/// <summary>
		/// Private constructor
		/// </summary>
		/// <param name="value">The string representation</param>
        private Expression(string value)
        {
            // A struct constructor must assign every field before it calls an instance method, so
            // the tree is cleared before UpdateExpression runs.
            expression = null;
            data = value;
            // Parsing and simplification happen on every string cast.
            UpdateExpression();
        }

		/// <summary>
		/// Private constructor
		/// </summary>
		/// <param name="value">The syntactic representation</param>
        private Expression(BaseExpression value)
        {
            // This follows the same struct rule as the string constructor: the text must be
            // assigned before any instance method runs. UpdateData overwrites it below.
            data = null;
            expression = value;
            // Simplify must run before UpdateData so the stored text matches the simplified tree
            // and not the raw one.
            SimplifyExpression();
            UpdateData();
        }
        #endregion

        #region Constructors

        #region Static
		/// <summary>
		/// Initializes the <see cref="Expression"/> struct
		/// </summary>
		static Expression()
		{
			// Each constant goes through the string cast and so through the parser. An exception
			// thrown here surfaces as a TypeInitializationException and leaves the Expression type
			// unusable.
			Zero = (Expression)Symbols.ZeroString;
			Unit = (Expression)Symbols.UnitString;
			Infinity = (Expression)Symbols.InfinityString;
			NaN = (Expression)Symbols.NaNName;
		}
        #endregion

        #region Casting

		/// <summary>
		/// Converts expression to string
		/// </summary>
		/// <param name="value">The instance reference</param>
		/// <returns>The representation of <paramref name="value"/></returns>
		public static explicit operator string(Expression value)
		{
			// The stored text is returned unchanged. It is null for default(Expression), the
			// original input for a string-built value, and the reconstruction for operator
			// results.
			return value.data;
		}

		/// <summary>
		/// Converts function from string to Expression
		/// </summary>
		/// <param name="value">The string representation</param>
		/// <returns>The expression equivalent to <paramref name="value"/></returns>
		public static explicit operator Expression(string value)
		{
			// Every cast parses the text again; no result is cached between casts of the same
			// string.
			return new Expression(value);
		}
        #endregion

        #region Operators

		/// <summary>
		/// Unary minus operator
		/// </summary>
		/// <param name="operand">The operand expression</param>
		/// <returns>The expression equivalent to 
		/// <code>-<paramref name="operand"/></code>
		/// </returns>
		public static Expression operator -(Expression operand)
		{
			// Operators combine the operands' trees directly and never read their text fields.
			BaseExpression result = UnaryOperatorExpression.Negate(operand.expression);
			// The result goes through the tree constructor, so its text is rebuilt from the
			// simplified tree.
			return new Expression(result);
		}


		/// <summary>
		/// Plus operator
		/// </summary>
		/// <param name="left">The left operand expression</param>
		/// <param name="right">The right operand expression</param>
		/// <returns>The expression equivalent to 
		/// <code><paramref name="left"/> + <paramref name="right"/></code>
		/// </returns>
		public static Expression operator +(Expression left, Expression right)
		{
			BaseExpression result = SumExpression.MakeSum(left.expression, 
				right.expression);
			return new Expression(result);
		}

		/// <summary>
		/// Minus operator
		/// </summary>
		/// <param name="left">The left operand expression</param>
		/// <param name="right">The right operand expression</param>
		/// <returns>The expression equivalent to 
		/// <code><paramref name="left"/> - <paramref name="right"/></code>
		/// </returns>
		public static Expression operator -(Expression left, Expression right)
		{
			BaseExpression result = SumExpression.MakeDifference(left.expression, 
				right.expression);
			return new Expression(result);
		}

		/// <summary>
		/// Times operator
		/// </summary>
		/// <param name="left">The left operand expression</param>
		/// <param name="right">The right operand expression</param>
		/// <returns>The expression equivalent to
		/// <code><paramref name="left"/> * <paramref name="right"/></code>
		/// </returns>
		public static Expression operator *(Expression left, Expression right)
		{
			BaseExpression result = ProductExpression.MakeProduct(left.expression, 
				right.expression);
			return new Expression(result);
		}

		/// <summary>
		/// Divides operator
		/// </summary>
		/// <param name="left">The left operand expression</param>
		/// <param name="right">The right operand expression</param>
		/// <returns>The expression equivalent to 
		/// <code><paramref name="left"/> / <paramref name="right"/></code>
		/// </returns>
		public static Expression operator /(Expression left, Expression right)
		{
			BaseExpression result = ProductExpression.MakeDivision(left.expression, 
				right.expression);
			return new Expression(result);
		}

		/// <summary>
		/// Power operator
		/// </summary>
		/// <param name="left">The left operand expression</param>
		/// <param name="right">The right operand expression</param>
		/// <returns>The expression equivalent to 
		/// <code><paramref name="left"/> ^ <paramref name="right"/></code>
		/// </returns>
		public static Expression operator ^(Expression left, Expression right)
		{
			BaseExpression result = PowerExpression.MakePower(left.expression, 
				right.expression);
			return new Expression(result);
		}

		/// <summary>
		/// Power 2
		/// </summary>
		/// <param name="argument">The operand expression</param>
		/// <returns>The expression equivalent to 
		/// <code><paramref name="argument"/>^2</code>
		/// </returns>
		public static Expression Sqr(Expression argument)
		{
			// The square is built on the tree directly, without parsing an exponent.
			BaseExpression result = PowerExpression.MakeSquare(argument.expression);
			return new Expression(result);
		}

		/// <summary>
		/// Power 1/2
		/// </summary>
		/// <param name="argument">The operand expression</param>
		/// <returns>The expression equivalent to 
		/// <code><paramref name="argument"/>^0.5</code>
		/// </returns>
		public static Expression Sqrt(Expression argument)
		{
			// The root is built on the tree directly, like Sqr, with no exponent text to parse.
			BaseExpression result = PowerExpression.MakeSquareRoot(argument.expression);
			return new Expression(result);
		}
        #endregion

        #region Recognition

		/// <summary>
		/// Checks if the expression is equal to 0
		/// </summary>
		/// <returns><c>true</c>, if expression is a zero value, 
		/// <c>false</c> otherwise
		/// </returns>
		public bool IsZero()
		{
			// Recognition reads only the tree; the stored text plays no part.
			return  LiteralExpression.IsZero(expression);
		}

		/// <summary>
		/// Checks if the expression is equal to 1
		/// </summary>
		/// <returns><c>true</c>, if expression is a unit value, 
		/// <c>false</c> otherwise
		/// </returns>
		public bool IsUnit()
		{
			return LiteralExpression.IsUnit(expression);
		}

		/// <summary>
		/// Checks if the expression is infinity
		/// </summary>
		/// <returns><c>true</c>, if expression is an infinity (complex 
		/// infinity, directed real infinity or directed imaginary infinity)
		/// <c>false</c> otherwise
		/// </returns>
		public bool IsInfinity()
		{
			return LiteralExpression.IsInfinity(expression);
		}

		/// <summary>
		/// Checks if the expression is NaN
		/// </summary>
		/// <returns><c>true</c>, if expression is not a number, 
		/// <c>false</c> otherwise
		/// </returns>
		public bool IsNaN()
		{
			return LiteralExpression.IsNaN(expression);
		}
        #endregion
        #endregion
    }
}
