/*
 * Declares a "Vector" function taking one unit parameter and three real arguments, which become
 * the components of a VectorValue. It shares its name with the Vector3D-based variant.
 */
using System;
using Analytics.Mathphysics;
using Physics.Units;
using Physics.Values;
using Mathematics.LA;

namespace Analytics.Functions
{
    public sealed class VectorCreate : Function
    {
        protected override string GetName()
        {
            return "Vector";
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
            return 3;
        }

        protected override Type[] GetArgumentTypes()
        {
            return new Type[] { Types.RealType, Types.RealType, Types.RealType };
        }

        protected override Type GetResultType()
        {
            return PhysicalTypes.PhysicalVectorType;
        }

        protected override object DoCalculate(object[] parameters, object[] arguments)
        {
            // The arguments reach the Vector3D constructor in call order. Each (double) cast
            // unboxes, so each argument must be a boxed double.
            return new VectorValue((Unit)parameters[0], new Vector3D((double)arguments[0], (double)arguments[1], (double)arguments[2]));
        }
    }
}
