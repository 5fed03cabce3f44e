/*
 * Declares a "Tensor" function through GenericParametricFunction: Func receives the unit parameter
 * and a Tensor3D argument and wraps them in a TensorValue.
 */
using System;
using Analytics.Mathphysics;
using Physics.Units;
using Physics.Values;
using Mathematics.LA;

namespace Analytics.Functions
{
    public sealed class Tensor3DCreate : GenericParametricFunction<Unit, Tensor3D, TensorValue>
    {
        protected override string GetName()
        {
            return "Tensor";
        }

        protected override TensorValue Func(Unit p, Tensor3D x)
        {
            return new TensorValue(p, x);
        }
    }
}
