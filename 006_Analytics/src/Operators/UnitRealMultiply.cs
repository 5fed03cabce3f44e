/*
 * Multiplies a unit by a real to form a scalar: unit * 3 yields a ScalarValue with value 3 in that
 * unit.
 */
using Analytics.Mathphysics;
using Physics.Values;
using Physics.Units;

namespace Analytics.Operators
{
    public sealed class UnitRealMultiply :
            GenericMultiplyOperator<Unit, double, ScalarValue>
    {
        protected override ScalarValue TypedOperation(Unit operand1, double operand2)
        {
            ScalarValue val = new ScalarValue(operand1, operand2);
            return val;
        }
    }
}
