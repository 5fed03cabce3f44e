/*
 * Raises a physical scalar to a real exponent. The exponent is passed to CheckIntegerArgument,
 * truncated to int (2.0 becomes 2) and applied with ScalarValue's ^ operator.
 */
using Analytics.Mathphysics;
using Physics.Values;
using Physics.Units;

namespace Analytics.Operators
{
    public sealed class ScalarPower :
            GenericPowerOperator<ScalarValue, double, ScalarValue>
    {
        protected override ScalarValue TypedOperation(ScalarValue operand1, double operand2)
        {
            Utilities.CheckIntegerArgument(operand2, Sign);
            int int_op2 = (int)operand2;
            ScalarValue val = operand1 ^ int_op2;
            return val;
        }
    }
}
