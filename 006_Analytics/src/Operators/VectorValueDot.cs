/*
 * Maps the dot operator on two vector values to VectorValue.Dot, whose result is a physical
 * scalar.
 */
using Physics.Values;
using Physics.Units;
using Analytics.Variables;
using Analytics.Mathphysics;

namespace Analytics.Operators
{
    public sealed class VectorValueDot : 
            GenericDotOperator<VectorValue, VectorValue, ScalarValue>
    {
        protected override ScalarValue TypedOperation(VectorValue operand1, VectorValue operand2)
        {
            return VectorValue.Dot(operand1, operand2);
        }
    }
}
