using System;
using System.Collections.Generic;
using Analytics.Syntactic;

namespace Analytics
{

	/// <summary>
	/// Analytics exception.
	/// </summary>
    [Serializable]
    public abstract class AnalyticsException : Exception
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="Analytics.AnalyticsException"/> class.
		/// </summary>
		/// <param name="message">Message.</param>
        public AnalyticsException(String message) : base(message)
        {
        }
    }

	/// <summary>
	/// Wrong argument exception.
	/// </summary>
    [Serializable]
    public class WrongArgumentException : AnalyticsException
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="Analytics.WrongArgumentException"/> class.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="expected">Expected.</param>
		/// <param name="got">Got.</param>
        public WrongArgumentException(String message, object expected, object got)
            : base( message + " " + 
                string.Format( Messages.ExpectedGotFormat,
                    Utilities.SafeToString( expected ), 
                    Utilities.SafeToString( got ) ))
        {
        }
    }
	/// <summary>
	/// Null argument exception.
	/// </summary>
    [Serializable]
    public class NULLArgumentException : AnalyticsException
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="Analytics.NULLArgumentException"/> class.
		/// </summary>
		/// <param name="method">Method.</param>
		/// <param name="argument">Argument.</param>
        public NULLArgumentException(String method, String argument)
            : base( Messages.NullArgumentNotAllowedError + " " + 
                string.Format( Messages.MethodArgumentFormat,
                    Utilities.SafeToString( method ), 
                    Utilities.SafeToString( argument ) ))
        {
        }
    }
    /// <summary>
    /// Operation not applicable exception.
    /// </summary>
    [Serializable]
    public class OperationNotApplicableException : AnalyticsException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Analytics.OperationNotApplicableException"/> class.
        /// </summary>
        /// <param name="operation">Operation.</param>
        /// <param name="data">Data.</param>
        public OperationNotApplicableException(object operation, object data)
            : base(
            string.Format(Messages.OperationNotApplicableFormat ,
                          Utilities.SafeToString(operation),
                          Utilities.SafeToString(data))
            )
        {

        }
    }
    /// <summary>
    /// Integer value exception.
    /// </summary>
    [Serializable]
    public class IntegerValueException : AnalyticsException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Analytics.IntegerValueException"/> class.
        /// </summary>
        public IntegerValueException( string operation )
            : base(string.Format(Messages.ValueIntegerErrorFormat, operation))
        {

        }
    }
    /// <summary>
    /// Nonnegative value exception.
    /// </summary>
    [Serializable]
    public class NonnegativeValueException : AnalyticsException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Analytics.NonnegativeValueException"/> class.
        /// </summary>
        public NonnegativeValueException( string operation )
            : base(string.Format(Messages.ValueNonnegativeErrorFormat, operation))
        {

        }
    }

	/// <summary>
	/// Invalid name exception.
	/// </summary>
    [Serializable]
    public class InvalidNameException : AnalyticsException
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="Analytics.InvalidNameException"/> class.
		/// </summary>
		/// <param name="name">The invalid name.</param>
        public InvalidNameException(string name)
            : base(string.Format(Messages.InvalidNameFormat,
                Utilities.SafeToString(name)))
        {
        }
    }

	/// <summary>
	/// Variable value type exception.
	/// </summary>
    [Serializable]
    public class VariableValueTypeException : WrongArgumentException
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="Analytics.VariableValueTypeException"/> class.
		/// </summary>
		/// <param name="expected">Expected.</param>
		/// <param name="got">Got.</param>
        public VariableValueTypeException(Type expected, object got)
            : base(Messages.VariableValueTypeError, expected, got)
        {
        }
    }

	/// <summary>
	/// Index count exception.
	/// </summary>
    [Serializable]
    public class IndexCountException : WrongArgumentException
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="Analytics.IndexCountException"/> class.
		/// </summary>
		/// <param name="expected">Expected.</param>
		/// <param name="got">Got.</param>
        public IndexCountException(int expected, int got)
            : base(Messages.IndexCountError, expected, got)
        {
        }
    }

	/// <summary>
	/// Index type exception.
	/// </summary>
    [Serializable]
    public class IndexTypeException : WrongArgumentException
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="Analytics.IndexTypeException"/> class.
		/// </summary>
		/// <param name="expected">Expected.</param>
		/// <param name="got">Got.</param>
        public IndexTypeException(Type expected, Type got)
            : base(Messages.IndexTypeError,
                Utilities.GetTypeName(expected),
                Utilities.GetTypeName(got))
        {
        }
    }
	/// <summary>
	/// Index value exception.
	/// </summary>
    [Serializable]
    public class IndexValueException : AnalyticsException
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="Analytics.IndexValueException"/> class.
		/// </summary>
        public IndexValueException()
            : base(Messages.IndexValueError)
        {
        }
    }

	/// <summary>
	/// Parameter count exception.
	/// </summary>
    [Serializable]
    public class ParameterCountException : WrongArgumentException
    {
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="Analytics.ParameterCountException"/> class.
		/// </summary>
		/// <param name="expected">Expected.</param>
		/// <param name="got">Got.</param>
        public ParameterCountException(int expected, int got)
            : base(Messages.ParameterCountError, expected, got)
        {
        }
    }

	/// <summary>
	/// Parameter type exception.
	/// </summary>
    [Serializable]
    public class ParameterTypeException : WrongArgumentException
    {
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="Analytics.ParameterTypeException"/> class.
		/// </summary>
		/// <param name="expected">Expected.</param>
		/// <param name="got">Got.</param>
        public ParameterTypeException(Type expected, Type got)
            : base(Messages.ArgumentTypeError,
                Utilities.GetTypeName(expected),
                Utilities.GetTypeName(got))
        {
        }
    }

	/// <summary>
	/// Argument count exception.
	/// </summary>
    [Serializable]
    public class ArgumentCountException : WrongArgumentException
    {
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="Analytics.ArgumentCountException"/> class.
		/// </summary>
		/// <param name="expected">Expected.</param>
		/// <param name="got">Got.</param>
        public ArgumentCountException(int expected, int got)
            : base(Messages.ArgumentCountError, expected, got)
        {
        }
    }

	/// <summary>
	/// Argument type exception.
	/// </summary>
    [Serializable]
    public class ArgumentTypeException : WrongArgumentException
    {
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="Analytics.ArgumentTypeException"/> class.
		/// </summary>
		/// <param name="expected">Expected.</param>
		/// <param name="got">Got.</param>
		public ArgumentTypeException(Type expected, Type got)
            : base(Messages.ArgumentTypeError, expected, got)
        {
        }

    }
	/// <summary>
	/// Operand count exception.
	/// </summary>
    [Serializable]
    public class OperandCountException : WrongArgumentException
    {
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="Analytics.OperandCountException"/> class.
		/// </summary>
		/// <param name="expected">Expected.</param>
		/// <param name="got">Got.</param>
        public OperandCountException(int expected, int got)
            : base(Messages.OperandCountError, expected, got)
        {
        }
    }

	/// <summary>
	/// Unknown literal exception.
	/// </summary>
    [Serializable]
    public class UnknownLiteralException : AnalyticsException
    {
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="Analytics.UnknownLiteralException"/> class.
		/// </summary>
		/// <param name="value">The unrecognized literal</param>
		public UnknownLiteralException( string value )
            : base(Messages.UnknownLiteralError + " '" + 
                value + "'.")
        {
        }
    }

	/// <summary>
	/// Unknown expression exception.
	/// </summary>
    [Serializable]
    public class UnknownExpressionException : AnalyticsException
    {
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="Analytics.UnknownExpressionException"/> class.
		/// </summary>
		/// <param name="value">The unrecognized expression</param>
		public UnknownExpressionException(String value)
            : base(string.Format(Messages.UnknownExpressionFormat, value))
        {
        }
    }

	/// <summary>
	/// Unsupported expression type exception.
	/// </summary>
    [Serializable]
    public class UnsupportedExpressionTypeException : AnalyticsException
    {
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="Analytics.UnsupportedExpressionTypeException"/> class.
		/// </summary>
		/// <param name="t">The type of unrecognized expression</param>
		public UnsupportedExpressionTypeException( Type t )
            : base(Messages.UnsupportedExpressionTypeError + " '" + 
                Utilities.GetTypeName( t ) + "'.")
        {
        }
		
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="Analytics.UnsupportedExpressionTypeException"/> class.
		/// </summary>
		/// <param name="t">The name of the type of unrecognized expression</param>
		public UnsupportedExpressionTypeException( object t )
            : base(Messages.UnsupportedExpressionTypeError + " '" + 
                Utilities.SafeToString( t ) + "'.")
        {
        }
    }

	/// <summary>
	/// Variable not found exception.
	/// </summary>
    [Serializable]
    public class VariableNotFoundException : AnalyticsException
    {
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="Analytics.VariableNotFoundException"/> class.
		/// </summary>
		/// <param name="name">Variable name</param>
        public VariableNotFoundException(string name)
            : base(Messages.VariableNotFoundError + " '" + 
                name + "'.")
        {
        }
    }
	/// <summary>
	/// Unknown operator exception.
	/// </summary>
    [Serializable]
    public class UnknownOperatorException : AnalyticsException
    {
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="Analytics.UnknownOperatorException"/> class.
		/// </summary>
		/// <param name="sign">Operator sign</param>
		public UnknownOperatorException(String sign)
            : base(Messages.UnknownOperatorError + " '" + 
                sign + "'.")
        {
        }
    }

    /// <summary>
    /// Unary operator was not found.
    /// </summary>
    [Serializable]
    public class UnaryOperatorNotFoundException : AnalyticsException
    {
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="Analytics.UnaryOperatorNotFoundException"/> class.
		/// </summary>
		/// <param name="sign">The name(sign) of the requested operator</param>
		/// <param name="opnd">Type of the operand</param>
        public UnaryOperatorNotFoundException(String sign, Type opnd) 
            : base(
                string.Format(Messages.UnaryOperatorNotFoundFormat, sign, 
                    Utilities.GetTypeName(opnd)))
        {
        }
    }
    /// <summary>
    /// Binary operator was not found.
    /// </summary>
    [Serializable]
    public class BinaryOperatorNotFoundException : AnalyticsException
    {
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="Analytics.BinaryOperatorNotFoundException"/> class.
		/// </summary>
		/// <param name="sign">The name(sign) of the requested operator</param>
		/// <param name="opnd1">Type of the left operand</param>
		/// <param name="opnd2">Type of the right operand</param>
        public BinaryOperatorNotFoundException(String sign, Type opnd1, Type opnd2) 
            : base(
                string.Format(Messages.BinaryOperatorNotFoundFormat, sign, 
                    Utilities.GetTypeName(opnd1), Utilities.GetTypeName(opnd2)))
        {
        }
    }

	/// <summary>
	/// Function not found exception.
	/// </summary>
    [Serializable]
    public class FunctionNotFoundException : AnalyticsException
    {
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="Analytics.FunctionNotFoundException"/> class.
		/// </summary>
		/// <param name="signature">The function signature</param>
        public FunctionNotFoundException( String signature )
            : base(Messages.FunctionNotFoundError + " '" + 
                signature + "'.")
        {
        }
    }

	/// <summary>
	/// Slicing not implemented exception.
	/// </summary>
    [Serializable]
    public class SlicingNotImplementedException : AnalyticsException
    {
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="Analytics.SlicingNotImplementedException"/> class.
		/// </summary>
		/// <param name="name">The expression type name</param>
		public SlicingNotImplementedException(string name)
            : base(string.Format(Messages.SlicingNotImplementedFormat, name))
        {
        }
    }

	/// <summary>
	/// Syntax exception.
	/// </summary>
    [Serializable]
    public class SyntaxException : AnalyticsException
    {
        /// <summary>
        /// This field holds the full SyntaxError behind the exception, while the message keeps only
        /// its Description. It is protected, so derived exceptions can read or set it, and outside
        /// code gets read-only access through Error.
        /// </summary>
        protected SyntaxError error;
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="Analytics.SyntaxException"/> class.
		/// </summary>
		/// <param name="e">The syntax error</param>
		public SyntaxException(SyntaxError e)
            : base(e.Description)
        {
            // The base constructor has already read e.Description before this assignment runs.
            error = e;
        }

		/// <summary>
		/// Gets the error.
		/// </summary>
		/// <value>The error.</value>
        public SyntaxError Error
        {
            // There is only a getter, so callers can inspect the error but cannot replace it.
            get
            {
                return error;
            }
        }
    }

	/// <summary>
	/// Exception: the operation of calculating derivative is not defined
	/// Commonly thrown during symbolic calculations, as a derivative of a number is always defined
	/// and equals to zero and can be processed without throwing exceptions
	/// </summary>
    [Serializable]
    public class DerivativeException : AnalyticsException
    {
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="Analytics.DerivativeException"/> class.
		/// </summary>
		public DerivativeException(String message)
            : base(message)
        {
        }
    }

	/// <summary>
	/// Derivative of the operator is undefined
	/// </summary>
    [Serializable]
    public class OperatorDerivativeException : DerivativeException
    {
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="Analytics.OperatorDerivativeException"/> class.
		/// </summary>
        public OperatorDerivativeException(OperatorType t)
            : base(string.Format(Messages.OperatorDerivativeNotDefinedFormat, 
				Utilities.GetOperatorSign(t)))
        {
        }
    }

    //------------------------------------------
    // thrown if the sum or product derivative is not defined
    //
	/// <summary>
	/// Exception: Sum or product derivative is undefined
	/// </summary>
    [Serializable]
    public class OperationsDerivativeException : DerivativeException
    {
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="Analytics.OperationsDerivativeException"/> class.
		/// </summary>
        public OperationsDerivativeException(BinaryOperationType t)
            : base(String.Format(Messages.OperationsDerivativeNotDefinedFormat, 
				Utilities.SafeToString(t)))
        {
        }
    }

	/// <summary>
	/// Exception: Derivative of a function is undefined
	/// </summary>
    [Serializable]
    public class FunctionDerivativeException : DerivativeException
    {
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="Analytics.FunctionDerivativeException"/> class
		/// </summary>
		/// <param name="message">Message.</param>
        public FunctionDerivativeException(String message)
            : base(message)
        {
        }

		/// <summary>
		/// Creates the specified <see cref="Analytics.FunctionDerivativeException"/>.
		/// </summary>
		/// <param name="func">Function name</param>
		/// <param name="pcount">Specified parameter count</param>
		/// <param name="acount">Specified argument count</param>
       	public static FunctionDerivativeException Create(String func, int pcount, int acount)
        {
            // A list stays null when its count is zero or negative. BuildFunction then receives
            // null for that part rather than an empty list.
            List<string> p = null;
            List<string> a = null;
            if (pcount > 0)
            {
                // The list holds a single entry, the count written as text, not one entry per
                // parameter. For pcount 3 the list is {"3"}.
                p = new List<string>(new string[] { pcount.ToString() });
            }

            // Arguments follow the same rule: Create("f", 0, 2) leaves p null and sets a to {"2"}.
            if (acount > 0)
            {
                a = new List<string>(new string[] { acount.ToString() });
            }
            // The function name and the two lists are combined into one signature string, which
            // then fills the message format below.
            String S =
				ExpressionBuilder.BuildFunction( func, p, a );
            // The format receives a single argument. Any placeholder above {0} in the message
            // resource would make string.Format throw a FormatException.
            S = string.Format(Messages.FunctionDerivativeNotDefinedFormat, S);
            // The exception is returned, not thrown, so callers must throw it themselves.
            return (
				new FunctionDerivativeException(S));
        }
    }

	/// <summary>
	/// Derivative of a function wrt parameter is undefined
	/// </summary>
    [Serializable]
    public class FunctionDerivativeParameterException : DerivativeException
    {
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="Analytics.FunctionDerivativeParameterException"/> class
		/// </summary>
        public FunctionDerivativeParameterException(String fName)
            : base(
            string.Format(Messages.FunctionDerivativeParameterNoDependencyFormat, fName)
            )
        {
        }
    }
}
