/*
 * An indexed variable holding a physical tensor, addressed with two indices and with slicing
 * enabled. Indexing yields a scalar component, or, when one index is negative, a whole row or
 * column as a vector; GetItemType reports the matching type. The value lives in the tensor field,
 * written by SetValue and read back by GetValue.
 */
using System;

using Analytics.Mathphysics;
using Physics.Units;
using Physics.Values;

namespace Analytics.Variables
{
    public class PhysicalTensorVariable : IndexedVariable
    {
        /// <summary>
        /// Null until a value is set; GetItemValue and ValueToString dereference it directly, so
        /// they need a value assigned first.
        /// </summary>
        protected TensorValue tensor;

        protected override Type GetBaseType()
        {
            return PhysicalTypes.PhysicalScalarType;
        }

        protected override int GetIndexCount()
        {
            return 2;
        }

        protected override bool GetSlicingImplemented()
        {
            return true;
        }

        /// <summary>
        /// A negative first index selects column indexes[1]; otherwise a negative second index
        /// selects row indexes[0]; two non-negative indices give one component. The column test
        /// comes first, so when both indices are negative the column branch runs.
        /// </summary>
        public override object GetItemValue(int[] indexes)
        {
            if (indexes[0] < 0)
            {
                VectorValue vector = tensor.GetColumn(indexes[1]);
                return vector;
            }
            else if (indexes[1] < 0)
            {
                VectorValue vector = tensor.GetRow(indexes[0]);
                return vector;
            }
            else
            {
                ScalarValue sv = tensor[indexes[0], indexes[1]];
                return sv;
            }
        }

        public override Type GetItemType(int[] indexes)
        {
            // Kept in step with GetItemValue: the result is a scalar only when both indices are
            // non-negative, and a vector for any slice.
            if (indexes[0] >= 0 && indexes[1] >= 0)
            {
                return PhysicalTypes.PhysicalScalarType;
            }
            else
                return PhysicalTypes.PhysicalVectorType;
        }

        protected override Type GetValueType()
        {
            return PhysicalTypes.PhysicalTensorType;
        }

        protected override object GetValue()
        {
            return tensor;
        }

        protected override void SetValue(object value)
        {
            // The cast throws InvalidCastException for a value that is not a TensorValue, while a
            // null value is accepted and leaves the field null.
            tensor = (TensorValue)value;
        }

        protected override string ValueToString()
        {
            return tensor.ToString();
        }

        public override object Default()
        {
            // The default is a zero tensor in a dimensionless unit.
            return new TensorValue(new Dimensionless(), Mathematics.LA.Tensor3D.Zero);
        }

        public PhysicalTensorVariable(string aName)
            : base(aName)
        {
        }

        public PhysicalTensorVariable(string aName, TensorValue aValue)
            : base(aName, aValue)
        {
        }
    }
}
