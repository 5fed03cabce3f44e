/*
 * Holds the Type objects for Unit, ScalarValue, VectorValue and TensorValue, set once in the
 * static constructor. The functions, operators and variables use them to declare their signatures
 * and value types.
 */
using System;

using Physics.Units;
using Physics.Values;

namespace Analytics.Mathphysics
{
    public static class PhysicalTypes
    {
        public static readonly Type UnitType;
        public static readonly Type PhysicalScalarType;
        public static readonly Type PhysicalVectorType;
        public static readonly Type PhysicalTensorType;
        static PhysicalTypes()
        {
            UnitType = typeof(Unit);
            PhysicalScalarType = typeof(ScalarValue);
            PhysicalVectorType = typeof(VectorValue);
            PhysicalTensorType = typeof(TensorValue);
        }
    }
}
