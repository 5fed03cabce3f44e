/*
 * Declares a "Vector" function through GenericParametricFunction: Func receives the unit parameter
 * and a ready Vector3D and wraps them in a VectorValue.
 */
using System;
using Analytics.Mathphysics;
using Physics.Units;
using Physics.Values;
using Mathematics.LA;

namespace Analytics.Functions
{
    public sealed class Vector3DCreate : GenericParametricFunction<Unit, Vector3D, VectorValue>
    {
        protected override string GetName()
        {
            return "Vector";
        }

        protected override VectorValue Func(Unit p, Vector3D x)
        {
            return new VectorValue(p, x);
        }
    }
}
