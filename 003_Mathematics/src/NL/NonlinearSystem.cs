using System;

namespace Mathematics.NL
{
    /// <summary>
    /// Abstract method defines nonlinear system of vector equations.
    /// </summary>
    public abstract class NonlinearSystem
    {
        /// <summary>
        /// Gets the dimension of the system.
        /// </summary>
        /// <returns>Dimension of the nonlinear system.</returns>
        protected abstract int GetDim();

        /// <summary>
        /// Gets the type of the nonlinear system.
        /// </summary>
        /// <returns>Type of the nonlinear system.</returns>
        protected abstract string GetSystemType();

        /// <summary>
        /// Calculates the function output using variables as input.
        /// </summary>
        /// <param name="x">Array of variables.</param>
        /// <param name="y">Array of function ouptuts.</param>
        /// <returns>true if nonlinear system is succesfully calculated for the 
        /// given variables; 
        /// false otherwise.</returns>
        public abstract bool Calculate(double[] x, ref double[] y);

        /// <summary>
        /// Gets whether derivative is supported in the system.
        /// </summary>
        /// <returns>true if derivative is supported; false otherwise.</returns>
        protected virtual bool GetDerivativeSupported()
        {
            // The base default reports no derivatives, which matches the base Jacobian, since that
            // always throws.
            return false;
        } // GetDerivativeSupported

        /// <summary>
        /// Gets dimension of the system of nonlinear equations.
        /// </summary>
        public int Dimension
        {
            get
            {
                // Evaluated on every access, so a GetDim override that depends on mutable state is
                // reflected immediately.
                return GetDim();
            } // get
        } // Dimension

        /// <summary>
        /// Gets whether derivative is supported in the system.
        /// </summary>
        public bool DerivativeSupported
        {
            get
            {
                return GetDerivativeSupported();
            } // get
        } // DerivativeSupported

        /// <summary>
        /// Calculates Jacobian matrix for the given variables.
        /// Jacobian is the derivative of the nonlinear functions with
        /// respect to the variables.
        /// </summary>
        /// <param name="x">Array of variable input.</param>
        /// <param name="J">Derivative array.</param>
        /// <returns>true if derivative is calculated successfully; 
        /// false otherwise.</returns>
        public virtual bool Jacobian(double[] x, ref double[][] J)
        {
            // The base implementation always throws NotImplementedException. A system that leaves
            // DerivativeSupported false therefore cannot supply a Jacobian.
            throw new NotImplementedException();
        } // Jacobian

        /// <summary>
        /// Prints nonlinear system in a string format.
        /// </summary>
        /// <returns>String information of the nonlinear system.</returns>
        public virtual string Print()
        {
            // Goes through the virtual members, so each derived system is described by its own
            // overrides. The output has three lines, for example "Equation system", "Dimension: 2"
            // and "Support derivatives: False".
            return GetSystemType() + System.Environment.NewLine +
                "Dimension: " + this.Dimension.ToString() + System.Environment.NewLine +
                "Support derivatives: " + DerivativeSupported.ToString();
        } // Print
    }
}
