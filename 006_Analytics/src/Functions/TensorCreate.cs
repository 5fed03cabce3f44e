/*
 * Declares a "Tensor" function that takes one unit parameter and nine real arguments and builds a
 * physical tensor from them. The Get* overrides fix that signature, and DoCalculate assembles the
 * value.
 */
using System;
using Analytics.Mathphysics;
using Physics.Units;
using Physics.Values;
using Mathematics.LA;

namespace Analytics.Functions
{
    public sealed class TensorCreate : Function
    {
        protected override string GetName()
        {
            return "Tensor";
        }

        protected override int GetParameterCount()
        {
            return 1;
        }

        protected override Type[] GetParameterTypes()
        {
            return new Type[] { PhysicalTypes.UnitType };
        }

        protected override int GetArgumentCount()
        {
            // One real per tensor component; this count must agree with the length of the array
            // from GetArgumentTypes.
            return 9;
        }

        protected override Type[] GetArgumentTypes()
        {
            return new Type[] { Types.RealType, Types.RealType, Types.RealType, Types.RealType, Types.RealType, Types.RealType, Types.RealType, Types.RealType, Types.RealType };
        }

        protected override Type GetResultType()
        {
            return PhysicalTypes.PhysicalTensorType;
        }

        protected override object DoCalculate(object[] parameters, object[] arguments)
        {
            // The arguments go to the Tensor3D constructor in call order. Each (double) cast
            // unboxes, so every argument must be a boxed double; a boxed int would throw
            // InvalidCastException.
            return new TensorValue((Unit)parameters[0], new Tensor3D((double)arguments[0], (double)arguments[1], (double)arguments[2],
                (double)arguments[3], (double)arguments[4], (double)arguments[5],
                (double)arguments[6], (double)arguments[7], (double)arguments[8]));
        }
    }
}
