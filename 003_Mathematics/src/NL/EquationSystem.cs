using System;

namespace Mathematics.NL
{
    /// <summary>
    /// Nonlinear equation system defines finite set of functions
    /// that are composes the system. Equation system contains functions and
    /// a correponding set of partial derivative functions (Jacobian).
    /// This class defines computational nonlinear system of vector fields.
    /// Therefore it inherits from NLS.
    /// </summary>
    public class EquationSystem : NonlinearSystem
    {
        /// <summary>
        /// Defines a set of equations that are using in the calculations of 
        /// the system.
        /// </summary>
        protected Equation[] equations;

        /// <summary>
        /// Defines a set of derivaive equations that are using in the calculations of
        /// the system.
        /// </summary>
        protected Derivative[] derivatives;

        /// <summary>
        /// Gets the type of the nonlinear system.
        /// </summary>
        /// <returns>Type of the nonlinear system.</returns>
        protected override string GetSystemType()
        {
            return "Equation system";
        } // GetSystemType

        /// <summary>
        /// Gets the dimension of the system.
        /// </summary>
        /// <returns>Dimension of the nonlinear system.</returns>
        protected override int GetDim()
        {
            // A null equation array is treated as an empty system of dimension 0.
            if (equations == null)
                return 0;
            else
                return equations.Length;
        } // GetDim

        /// <summary>
        /// Gets whether derivative is supported in the system.
        /// </summary>
        /// <returns>true if derivative is supported; false otherwise.</returns>
        protected override bool GetDerivativeSupported()
        {
            // Derivatives count as supported only when both arrays exist and have equal length, so
            // Jacobian finds one derivative per equation.
            if (equations == null || derivatives == null)
                return false;

            return equations.Length == derivatives.Length;
        } // GetDerivativeSupported

        /// <summary>
        /// Calculates the system results for the given variable values.
        /// </summary>
        /// <param name="x">Values of the variables in the equation system.</param>
        /// <param name="y">Function values that are corresponding to the
        /// given variables.</param>
        /// <returns>true if calculation successfully completes; false otherwise.</returns>
        public override bool Calculate(double[] x, ref double[] y)
        {
            if (equations == null)
                return false;

            // y must already hold at least Dimension entries; it is filled in place and never
            // reallocated. Every equation receives the same x array.
            int c = Dimension;
            for (int i = 0; i < c; i++)
                y[i] = equations[i](x);

            return true;
        } // Calculate

        /// <summary>
        /// Constructor for a nonlinear equation system. Equation system is initialized
        /// using a finite number of equations. Derivatives of the equation system 
        /// are not supported.
        /// </summary>
        /// <param name="equations">Collection of equations that consists the system.</param>
        public EquationSystem(Equation[] equations)
        {
            // Stores the caller's array reference, not a copy, so later changes to that array
            // change the system. derivatives stays null, which makes DerivativeSupported false.
            this.equations = equations;
        } // EquationSystem

        /// <summary>
        /// Constructor for a nonlinear equation system. Equation system is initialized
        /// using a finite number of equations and a finite number of derivative
        /// equations.
        /// </summary>
        /// <param name="equations">Collection of equations that consists the system.</param>
        /// <param name="derivatives">Corresponding derivative equations to the 
        /// given equation collection.</param>
        public EquationSystem(Equation[] equations, Derivative[] derivatives) :
            this(equations)
        {
            // Also stored by reference. A length that differs from equations is not rejected here;
            // it only makes DerivativeSupported false.
            this.derivatives = derivatives;
        } // EquationSystem

        /// <summary>
        /// Calculates Jacobian matrix for the given variables.
        /// Jacobian is the derivative of the nonlinear functions with
        /// respect to the variables.
        /// </summary>
        /// <param name="x">Array of variable input.</param>
        /// <param name="J">Derivative array.</param>
        /// <returns>true if derivative is calculated successfully; 
        /// false otherwise.</returns>
        public override bool Jacobian(double[] x, ref double[][] J)
        {
            // An unsupported system throws here instead of returning false; otherwise the method
            // always returns true.
            if (!DerivativeSupported)
                throw new NotImplementedException("Jacobian");

            // The system is treated as square. J must be preallocated with Dimension rows of
            // Dimension entries, and derivatives[i](j, x) fills the entry for equation i and
            // variable j.
            int d = Dimension;
            for (int i = 0; i < d; i++)
                for (int j = 0; j < d; j++)
                    J[i][j] = derivatives[i](j, x);

            return true;
        } // Jacobian
    }
}
