/*
 * Fits the coefficients of a nonlinear basis to sampled data by turning the data into a nonlinear
 * equation system and handing that system to a solver. Approximate first builds the system,
 * dispatching on the basis variable type to a scalar or vector builder. It then picks a starting
 * point and solver options and runs the solver. Subclasses supply both builders and the solver. C0
 * and Options are optional settings that are read again on every call to Approximate.
 */
using System;
using System.Linq;

using Analytics.Variables;
using Analytics.Symbolic;
using Analytics.Iterative;

using Analytics.Numerics;
using Analytics.Nonlinear;
using Analytics.Numerics.Approximation;

using Mathematics.NL;
using Mathematics.LA;

namespace Analytics.Approximation
{
    public abstract class NonlinearApproximator : Approximator<NonlinearBasis>
    {
        /// <summary>
        /// Initial guess for the coefficients; it is used only when its length equals basis.Order.
        /// </summary>
        protected double[] c0;
        protected SolverOptions options;
        
        protected abstract bool ConstructScalarSystem(NonlinearBasis basis, double[][] vData, double[] fData, out NonlinearSystem system);
        protected abstract bool ConstructVectorSystem(NonlinearBasis basis, double[][] vData, double[] fData, out NonlinearSystem system);        
        protected abstract NonlinearSolver GetSolver();

        protected virtual bool ConstructNonlinearSystem(NonlinearBasis basis, double[][] vData, double[] fData, out NonlinearSystem system)
        {
            bool res = false;
            switch (basis.VariableType)
            { 
                case Mathematics.ValueType.Scalar:
                    res = this.ConstructScalarSystem(basis, vData, fData, out system);
                    break;
                case Mathematics.ValueType.Vector:
                    res = this.ConstructVectorSystem(basis, vData, fData, out system);
                    break;
                default:
                    // Any variable type other than Scalar or Vector is rejected before a builder
                    // is called.
                    throw new ArgumentException("Unsupported basis varible type '" + basis.VariableType + "' for nonlinear approximator.");
            }
            
            return res;
        }

        public override double[] Approximate(NonlinearBasis basis, double[][] vData, double[] fData)
        {
            NonlinearSystem ls = null;
            bool result = this.ConstructNonlinearSystem(basis, vData, fData, out ls);
            // A builder that reports failure stops the fit here, so the solver never receives a
            // partial system.
            if (result == false)
            {
                throw new ArgumentException("Could not construct Nonlinear Equation System for nonlinear approximation.");
            }

            NonlinearSolver solver = this.GetSolver();

            double[] p0 = null;
            // A missing or wrongly sized C0 falls back to all zeros. For example, with Order 3 and
            // a C0 of length 2, the start point is {0, 0, 0}.
            if( c0 == null || c0.Length != basis.Order )
            {
                p0 = new double[basis.Order];
            }
            else
                p0 = c0;

            SolverOptions opt = null;
            if (options != null)
                opt = options;
            else
                opt = new SolverOptions();

            double[] coeffs = null;
            // coeffs starts as null and is filled by the solver through the ref parameter.
            SolutionResult res = solver.Solve(ls, p0, opt, ref coeffs);
                
            // A solution that did not converge raises an exception instead of returning the last
            // coefficients.
            if (res.Converged == false)
            {
                throw new Exception("Nonlinear solution did not converged for Nonlinear Approximation");
            }

            return coeffs;
        }

        #region Properties
                
        public double[] C0
        {
            get { return c0; }
            set { c0 = value; }
        }

        public SolverOptions Options
        {
            get { return options; }
            set { options = value; }
        }

        #endregion
    }
}
