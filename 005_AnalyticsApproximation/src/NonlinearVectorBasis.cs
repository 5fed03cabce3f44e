/*
 * Represents a nonlinear basis over one vector-valued variable whose length is given separately as
 * a dimension. The public constructor wraps the single variable name in an array for the base
 * constructor and stores the dimension, which GetDimension then reports. The variable type
 * reported is always Vector.
 */
using System;

using Analytics.Iterative;
using Analytics.Variables;
using Analytics.Symbolic;
using Analytics.Syntactic;
using Analytics.Numerics;

using Mathematics;

namespace Analytics.Approximation
{
    public class NonlinearVectorBasis : NonlinearBasis
    {
        protected int dimension;

        protected override int GetDimension()
        {
            return dimension;
        }

        protected override Mathematics.ValueType GetVariableType()
        {
            return Mathematics.ValueType.Vector;
        }

        #region Constructors

        protected NonlinearVectorBasis()
        {
        }

        public NonlinearVectorBasis(string variable, int dimension, string[] coefficients, Variable[] parameters, string function)
            : base(new string[] { variable }, coefficients, parameters, function)
        {
            this.dimension = dimension;
        }

        #endregion
    }
}
