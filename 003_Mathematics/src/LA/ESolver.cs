/*
 * Exception types for the solver: ESolver is the base type, and EZeroElement puts the row of a
 * zero main-diagonal entry into its message.
 */
using System;

namespace Mathematics.LA
{
    public class ESolver : Exception
    {
        public ESolver(string message) : base (message) { }
        public ESolver(string message, Exception innerException) : base (message, innerException) { }
    }

    public class EZeroElement : ESolver
    {
        public EZeroElement(int row) :
            base("Zero element on the Main Diagonal. Row: " + row + '.')
        {
        }
    }
}
