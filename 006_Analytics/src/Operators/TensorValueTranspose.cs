/*
 * Maps the apostrophe operator on a tensor value to the transpose computed by
 * TensorValue.Transposed.
 */
using Analytics.Mathphysics;
using Physics.Values;

namespace Analytics.Operators
{
    public sealed class TensorValueTranspose :
        GenericApostropheOperator<TensorValue, TensorValue>
    {
        protected override TensorValue TypedOperation(TensorValue operand)
        {
            return operand.Transposed();
        }
    }
}
