/*
 * Checks numeric routines against results that can be worked out by hand: a Gaussian elimination
 * solver, matrix inversion, principal values of a symmetric tensor, curvilinear coordinate systems
 * and a rotation tensor. Each test builds its input inline and compares to a given number of
 * decimal places.
 */
using System;
using Mathematics.CS;
using Mathematics.LA;
using Xunit;

namespace Tests
{
    public class MathematicsTests
    {
        [Fact]
        public void LinearSystemSolves()
        {
            double[][] a = { new double[] { 2, 1, -1 }, new double[] { -3, -1, 2 }, new double[] { -2, 1, 2 } };
            double[] x;
            // The exact solution is (2, 3, -1): 4 + 3 + 1 = 8, -6 - 3 - 2 = -11, -4 + 3 - 2 = -3.
            // The results are rounded to 9 digits before comparing.
            Assert.True(LES.GaussPartialPivoting(a, new double[] { 8, -11, -3 }, out x));
            Assert.Equal(new double[] { 2, 3, -1 }, Array.ConvertAll(x, v => Math.Round(v, 9)));
            // Every diagonal entry is zero: the pivot is found below it in the column.
            double[][] swap = { new double[] { 0, 1 }, new double[] { 1, 0 } };
            Assert.True(LES.GaussPartialPivoting(swap, new double[] { 2, 3 }, out x));
            // With the rows swapped, x2 = 2 and x1 = 3, checked exactly.
            Assert.Equal(new double[] { 3, 2 }, x);
        }

        [Fact]
        public void InverseWithRowSwapGivesIdentity()
        {
            // Row 2 minus 2 times row 1 is (0, 0, 1), so once the first column is cleared the
            // second pivot is zero and a row swap is needed. The determinant is 1, so the inverse
            // exists.
            Matrix a = new Matrix(new double[][] { new double[] { 1, 2, 3 }, new double[] { 2, 4, 7 }, new double[] { 3, 5, 2 } });
            Matrix p = a * a.Inversed();
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    Assert.Equal(i == j ? 1 : 0, p.Data[i][j], 9);
        }

        [Fact]
        public void PrincipalValuesOfSymmetricTensor()
        {
            STensor3D t = new STensor3D(2, 1, 2, 0, 0, 5);
            STensor3D values;
            Vector3D n1, n2, n3, n12, n13, n23;
            Assert.True(STensor3D.PrincipalValues(t, 1e-12, out values, out n1, out n2, out n3, out n12, out n13, out n23));
            // The principal values come back on the diagonal of values, largest first: 5, 3, 1.
            Assert.Equal(5, values.X11, 9);
            Assert.Equal(3, values.X22, 9);
            Assert.Equal(1, values.X33, 9);
        }

        [Fact]
        public void OblateSystemMetricsAreLameSquares()
        {
            OblateSpheroidalSystem s = new OblateSpheroidalSystem();
            Vector3D p = new Vector3D(0.5, 0.3, 0.2);
            Vector3D l = s.Lame(p);
            Tensor3D g = s.Metrics(p);
            // The metric tensor's diagonal entries must equal the squared Lamé coefficients at the
            // same point.
            Assert.Equal(l.X1 * l.X1, g[1, 1], 12);
            Assert.Equal(l.X3 * l.X3, g[3, 3], 12);
            // Global to local after local to global must return the starting point in its first
            // and third coordinates.
            Vector3D back = s.GlobalToLocal(s.LocalToGlobal(p));
            Assert.Equal(p.X1, back.X1, 9);
            Assert.Equal(p.X3, back.X3, 9);
        }

        /// <summary>
        /// Three points on X1 with X3 = 0: x = 1 with a = 1.3 for the oblate system, and x = 0.4
        /// and the centre x = 0 with a = 1 for the toroidal one.
        /// </summary>
        [Theory]
        [InlineData(false, 1.3, 1.0)]
        [InlineData(true, 1.0, 0.4)]
        [InlineData(true, 1.0, 0.0)]
        public void PointsInsideTheRingOnTheEquatorRoundTrip(bool toroidal, double a, double x)
        {
            ParametricSystem s = toroidal ? new ToroidalSystem() : new OblateSpheroidalSystem();
            s.Parameters = new Vector3D(a, 1, 1);
            Vector3D back = s.LocalToGlobal(s.GlobalToLocal(new Vector3D(x, 0, 0)));
            // After the trip to local coordinates and back, X1 must match and X3 must be zero to 6
            // places.
            Assert.Equal(x, back.X1, 6);
            Assert.Equal(0, back.X3, 6);
        }

        [Fact]
        public void RotationAboutYTurnsZToXLikeXAndZTurnTheirAxes()
        {
            // A quarter turn given in the second angle component maps the z unit vector onto x;
            // given in the first component, it maps y onto z.
            Vector3D z = Transformations.RotationTensor3D(new Vector3D(0, Math.PI / 2, 0)) * new Vector3D(0, 0, 1);
            Assert.Equal(1, z.X1, 12);
            Vector3D y = Transformations.RotationTensor3D(new Vector3D(Math.PI / 2, 0, 0)) * new Vector3D(0, 1, 0);
            Assert.Equal(1, y.X3, 12);
        }
    }
}
