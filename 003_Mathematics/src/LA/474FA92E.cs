/*
 * Defines matrix error exceptions: EMatrix wraps Exception, and its three subclasses build their
 * messages from the offending dimensions or index, so catching EMatrix catches every one of them.
 */
using System;

namespace Mathematics.LA
{
    public class EMatrix : Exception
    {
        public EMatrix(string message) : base(message)
        { }
        public EMatrix(string message, Exception innerException) : base(message, innerException)
        { }
    }
    public class EMatrixDimensions : EMatrix
    {
        public EMatrixDimensions(int m, int n) : base("Matrix has not valid dimensions. " + m.ToString() + 'x' + n.ToString())
        { }
        /// <summary>
        /// Arguments 2, 3, 4, 5 yield a message ending "2x3 and 4x5".
        /// </summary>
        public EMatrixDimensions(int m1, int n1, int m2, int n2) : base("Matrices have not compatible dimensions. " + m1.ToString() + 'x' + n1.ToString() + " and " + m2.ToString() + 'x' + n2.ToString())
        { }
    }
    public class ERowIndex : EMatrix
    {
        /// <summary>
        /// The index is appended exactly as passed.
        /// </summary>
        public ERowIndex(int index) : base("Matrix ROW index error. " + index.ToString())
        { }
    }
    public class EColumnIndex : EMatrix
    {
        public EColumnIndex(int index) : base("Matrix COLUMN index error. " + index.ToString())
        { }
    }
}
