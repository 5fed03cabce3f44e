/*
 * Implements approximate equality for vector values by calling Equals on the first operand, so
 * whatever tolerance applies comes from VectorValue.Equals.
 */
using System;
using Analytics.Mathphysics;
using Physics.Values;
using Physics.Units;

namespace Analytics.Operators
{
    public sealed class VectorValueAppriximatelyEqual :
        GenericApproximatelyOperator<VectorValue, VectorValue>
    {
        protected override bool TypedOperation(VectorValue operand1, VectorValue operand2)
        {
            bool returnValue;
            returnValue = operand1.Equals(operand2);
            return returnValue;
        }
    }
}
