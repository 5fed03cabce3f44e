/*
 * Raises a unit to a real exponent. The exponent is checked, truncated to int (3.0 becomes 3) and
 * applied with Unit's ^ operator.
 */
using Analytics.Mathphysics;
using Physics.Values;
using Physics.Units;

namespace Analytics.Operators
{
    public sealed class UnitPower :
            GenericPowerOperator<Unit, double, Unit>
    {
        protected override Unit TypedOperation(Unit operand1, double operand2)
        {
            Utilities.CheckIntegerArgument(operand2, Sign);
            int int_op2 = (int)operand2;
            Unit val = operand1 ^ int_op2;
            return val;
        }
    }
}
