/*
 * Declares a "Unit" function that takes one physical scalar and returns its unit. It has no
 * parameters, so the parameter count is zero and the parameter-type array is null.
 */
using System;
using Analytics.Mathphysics;
using Physics.Units;
using Physics.Values;

namespace Analytics.Functions
{
    public sealed class UnitScalar : Function
    {
        protected override string GetName()
        {
            return "Unit";
        }

        protected override int GetArgumentCount()
        {
            return 1;
        }

        protected override Type[] GetArgumentTypes()
        {
            return new Type[] { PhysicalTypes.PhysicalScalarType };
        }

        protected override int GetParameterCount()
        {
            return 0;
        }

        protected override Type[] GetParameterTypes()
        {
            return null;
        }

        protected override Type GetResultType()
        {
            return PhysicalTypes.UnitType;
        }

        protected override object DoCalculate(object[] parameters, object[] arguments)
        {
            // Only the unit is returned and the numeric part is dropped; the "Value" function is
            // the counterpart that returns the number.
            ScalarValue arg = (ScalarValue)arguments[0];
            return arg.Unit;
        }
    }
}
