/*
 * Implements approximate equality for tensor values by calling Equals on the first operand, so
 * whatever tolerance applies comes from TensorValue.Equals.
 */
using System;
using Analytics.Mathphysics;
using Physics.Values;

namespace Analytics.Operators
{
    public sealed class TensorValueAppriximatelyEqual :
        GenericApproximatelyOperator<TensorValue, TensorValue>
    {
        protected override bool TypedOperation(TensorValue operand1, TensorValue operand2)
        {
            bool returnValue;
            returnValue = operand1.Equals(operand2);
            return returnValue;
        }
    }
}
