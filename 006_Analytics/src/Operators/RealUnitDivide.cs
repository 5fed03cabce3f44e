/*
 * Divides a real by a unit, giving a scalar with that value in the unit raised to -1 by Unit's ^
 * operator; for example, 2 / m gives 2 in m^-1.
 */
using Analytics.Mathphysics;
using Physics.Values;
using Physics.Units;

namespace Analytics.Operators
{
    public sealed class RealUnitDivide :
            GenericDivideOperator<double, Unit, ScalarValue>
    {
        protected override ScalarValue TypedOperation(double operand1, Unit operand2)
        {
            ScalarValue val = new ScalarValue(operand2 ^ (-1), operand1);
            return val;
        }
    }
}
