/*
 * Raises a tensor value to a real exponent. The exponent is checked by CheckIntegerArgument under
 * the label "Tensor value power", truncated to int and applied with TensorValue's ^ operator.
 */
using Analytics.Mathphysics;
using Physics.Values;

namespace Analytics.Operators
{
    public sealed class TensorValueRealPower :
        GenericPowerOperator<TensorValue, double, TensorValue>
    {
        protected override TensorValue TypedOperation(TensorValue operand1, double operand2)
        {
            Analytics.Utilities.CheckIntegerArgument(operand2,
                        "Tensor value power");
            int int_op2 = (int)operand2;
            TensorValue val = operand1 ^ int_op2;
            return val;
        }
    }
}
