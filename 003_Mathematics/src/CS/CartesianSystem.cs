/*
 * Cartesian coordinates for the coordinate-system hierarchy: local coordinates coincide with
 * relative ones, so point, vector and normal conversions either return their input or go straight
 * to the inherited relative-to-global routines. Lamé coefficients, metric and basis are the same
 * at every point, which is why those methods ignore LocalPoint. Only the tensor conversions do
 * work here, combining the tensor with the inherited fRotation on both sides.
 */
namespace Mathematics.CS
{
	public sealed class CartesianSystem : BaseSystem
	{
		public override LA.Vector3D LocalToRelative(LA.Vector3D LocalPoint)
		{
			return LocalPoint;
		}

		public override LA.Vector3D LocalToGlobal(LA.Vector3D LocalPoint)
		{
			return RelativeToGlobal(LocalPoint);
		}

		public override LA.Vector3D RelativeToLocal(LA.Vector3D RelativePoint)
		{
			return RelativePoint;
		}

		public override LA.Vector3D GlobalToLocal(LA.Vector3D GlobalPoint)
		{
			return GlobalToRelative(GlobalPoint);
		}

		public override LA.Vector3D Lame(LA.Vector3D LocalPoint)
		{
			return LA.Vector3D.Unit;
		}

		public override LA.Tensor3D Metrics(LA.Vector3D LocalPoint)
		{
			return LA.Tensor3D.Identity;
		}

		/// <summary>
		/// Vector components need no change between local and relative form because the local basis
		/// is the identity everywhere.
		/// </summary>
		public override LA.Vector3D LocalToRelativeVector(LA.Vector3D LocalPoint, LA.Vector3D LocalVector)
		{
			return LocalVector;
		}

		public override LA.Vector3D LocalToGlobalVector(LA.Vector3D LocalPoint, LA.Vector3D LocalVector)
		{
			return RelativeToGlobalVector(LocalVector);
		}

		public override LA.Vector3D RelativeToLocalVector(LA.Vector3D LocalPoint, LA.Vector3D RelativeVector)
		{
			return RelativeVector;
		}

		public override LA.Vector3D GlobalToLocalVector(LA.Vector3D LocalPoint, LA.Vector3D GlobalVector)
		{
			return GlobalToRelativeVector(GlobalVector);
		}

		/// <summary>
		/// Normals go through the inherited normal routines rather than the vector ones.
		/// </summary>
		public override LA.Vector3D LocalToGlobalNormal(LA.Vector3D LocalPoint, LA.Vector3D LocalVector)
		{
			return RelativeToGlobalNormal(LocalVector);
		}

		public override LA.Vector3D GlobalToLocalNormal(LA.Vector3D LocalPoint, LA.Vector3D GlobalVector)
		{
			return GlobalToRelativeNormal(GlobalVector);
		}

		public override LA.Tensor3D LocalToGlobalTensor(LA.Vector3D LocalPoint, LA.Tensor3D LocalTensor)
		{
			// The global tensor is fRotation times the local tensor, then combined with fRotation
			// through Transposed2Product; GlobalToLocalTensor applies the two steps in the
			// opposite order.
			LA.Tensor3D t1 = fRotation * LocalTensor;
			return LA.Tensor3D.Transposed2Product(t1, fRotation);
		}

		public override LA.Tensor3D GlobalToLocalTensor(LA.Vector3D LocalPoint, LA.Tensor3D GlobalTensor)
		{
			LA.Tensor3D t1 = LA.Tensor3D.Transposed1Product(fRotation, GlobalTensor);
			return t1 * fRotation;
		}

		public override LA.Tensor3D Basis(LA.Vector3D LocalPoint)
		{
			return LA.Tensor3D.Identity;
		}

		public override string TypeName()
		{
			return "Cartesian";
		}
	}

}
