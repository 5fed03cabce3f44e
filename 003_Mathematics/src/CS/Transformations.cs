using Mathematics.LA;

namespace Mathematics.CS
{
    /// <summary>
    /// Provides methods for generting tensors of rotation
    /// </summary>
    public static class Transformations
    {
        /// <summary>
        /// Creates tensors of rotation around the global cartesian coordinate axes 
        /// given cosines and sinuses of the angles around such axes
        /// </summary>
        /// <param name="s"> sinuses of the angles around axes </param>
        /// <param name="c"> cosines of the angles around axes </param>
        /// <param name="t1"> a rotation tensor around X-axis </param>
        /// <param name="t2"> a rotation tensor around Y-axis </param>
        /// <param name="t3"> a rotation tensor around Z-axis </param>
        public static void RotationTensors3D(Vector3D s, Vector3D c, ref Tensor3D t1, ref Tensor3D t2, ref Tensor3D t3)
        {
            // Each tensor rotates about a single axis, and that axis's row and column stay at 1
            // and 0. Only the sine and cosine of the matching angle component are used.
            t1.X11 = 1;
            t1.X12 = 0;
            t1.X13 = 0;

            t1.X21 = 0;
            t1.X22 = c.X1;
            t1.X23 = -s.X1;

            t1.X31 = 0;
            t1.X32 = s.X1;
            t1.X33 = c.X1;

            t2.X11 = c.X2;
            t2.X12 = 0;
            t2.X13 = s.X2;

            t2.X21 = 0;
            t2.X22 = 1;
            t2.X23 = 0;

            t2.X31 = -s.X2;
            t2.X32 = 0;
            t2.X33 = c.X2;

            t3.X11 = c.X3;
            t3.X12 = -s.X3;
            t3.X13 = 0;

            t3.X21 = s.X3;
            t3.X22 = c.X3;
            t3.X23 = 0;

            t3.X31 = 0;
            t3.X32 = 0;
            t3.X33 = 1;
        }
        /// <summary>
        /// Creates the tensor of the rotation given angles of rotation around the axes of the global cartesian coordinate system
        /// </summary>
        /// <param name="angles">Vector of angles with components AX,AY,AZ around axes x,y and z respctively</param>
        /// <returns>RotationTensor</returns>
        public static Tensor3D RotationTensor3D(Vector3D angles)
        {
            // The tensors start as zero and are fully overwritten by RotationTensors3D.
            Vector3D s = Vector3D.Zero, c = Vector3D.Zero;
            Tensor3D t1 = Tensor3D.Zero, t2 = Tensor3D.Zero, t3 = Tensor3D.Zero;
            angles.SinCos(ref s, ref c);
            RotationTensors3D(s, c, ref t1, ref t2, ref t3);
            // The product order matters: applied to a vector, the Z rotation acts first, then Y,
            // then X. Swapping the factors gives a different rotation for non-zero angles.
            return t1 * t2 * t3;
        }
        /// <summary>
        /// Creates the tensor of the rotation given three orthonormal vectors
        /// </summary>
        /// <param name="ort1">First axis of the local coordinate basis</param>
        /// <param name="ort2">Second axis of the local coordinate basis</param>
        /// <param name="ort3">Third axis of the local coordinate basis</param>
        /// <returns>RotationTensor</returns>
        public static Tensor3D RotationTensor3D(Vector3D ort1, Vector3D ort2, Vector3D ort3)
        {
            // The given vectors become the columns, so the tensor maps the unit axes onto ort1,
            // ort2 and ort3. They have to be orthonormal, because callers invert this tensor by
            // transposing it.
            return new Tensor3D(ort1.X1, ort2.X1, ort3.X1, ort1.X2, ort2.X2, ort3.X2, ort1.X3, ort2.X3, ort3.X3);
        }      
    }
}
