/*
 * Defines the "Convert" function for physical scalars. It takes one scalar argument and one unit
 * parameter. It returns the scalar re-expressed in that unit, or null when Unit.Convertible
 * rejects the pair. The Get* overrides declare the signature, and DoCalculate does the work.
 */
using System;
using Analytics.Mathphysics;
using Physics.Units;
using Physics.Values;

namespace Analytics.Functions
{
    public sealed class ScalarConvert : Function
    {
        protected override string GetName()
        {
            return "Convert";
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
            return 1;
        }

        protected override Type[] GetParameterTypes()
        {
            return new Type[] { PhysicalTypes.UnitType };
        }

        protected override Type GetResultType()
        {
            return PhysicalTypes.PhysicalScalarType;
        }

        protected override object DoCalculate(object[] parameters, object[] arguments)
        {
            // The casts follow the declared signature: arguments[0] is the scalar and
            // parameters[0] is the target unit.
            ScalarValue arg = (ScalarValue)arguments[0];
            Unit dst = (Unit)parameters[0];

            ScalarValue result = null;
            if (Unit.Convertible(arg.Unit, dst))
            {
                // A new ScalarValue is built from the argument's unit and value, so the switch to
                // dst on the next line is applied to this copy rather than to the argument object.
                result = new ScalarValue((Unit)arg.Unit, arg.Value);
                result.Unit = dst;
            }
            return result;
        }
    }
}
