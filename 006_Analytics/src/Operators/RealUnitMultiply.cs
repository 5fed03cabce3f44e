/*
 * Multiplies a real by a unit to form a scalar: 3 * unit yields a ScalarValue with value 3 in that
 * unit.
 */
using Analytics.Mathphysics;
using Physics.Values;
using Physics.Units;

namespace Analytics.Operators
{
    public sealed class RealUnitMultiply :
            GenericMultiplyOperator<double, Unit, ScalarValue>
    {
        protected override ScalarValue TypedOperation(double operand1, Unit operand2)
        {
            ScalarValue val = new ScalarValue(operand2, operand1);
            return val;
        }
    }
}
