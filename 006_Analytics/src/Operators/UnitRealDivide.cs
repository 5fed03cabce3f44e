/*
 * Divides a unit by a real, giving a scalar in that unit with value 1 / operand2; for example,
 * unit / 4 gives 0.25, and unit / 0 gives positive infinity by double division.
 */
using Analytics.Mathphysics;
using Physics.Values;
using Physics.Units;

namespace Analytics.Operators
{
    public sealed class UnitRealDivide :
            GenericDivideOperator<Unit, double, ScalarValue>
    {
        protected override ScalarValue TypedOperation(Unit operand1, double operand2)
        {
            ScalarValue val = new ScalarValue(operand1, 1 / operand2);
            return val;
        }
    }
}
