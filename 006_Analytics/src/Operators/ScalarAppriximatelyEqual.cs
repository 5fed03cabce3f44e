/*
 * Implements the approximate-equality operator for two scalars via Object.Equals, which is true
 * for two nulls, false for one null, and otherwise calls the first operand's Equals.
 */
using System;
using Analytics.Mathphysics;
using Physics.Values;
using Physics.Units;

namespace Analytics.Operators
{
    public sealed class ScalarAppriximatelyEqual : 
        GenericApproximatelyOperator<ScalarValue, ScalarValue>
    {
        protected override bool TypedOperation(ScalarValue operand1, ScalarValue operand2)
        {
            bool returnValue;
            returnValue = Object.Equals(operand1, operand2);
            return returnValue;
        }
    }
}
