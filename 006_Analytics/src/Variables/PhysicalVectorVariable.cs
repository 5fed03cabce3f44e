/*
 * An indexed variable holding a physical vector under a single index, with slicing switched off.
 * Each item is a physical scalar component read from the vector field. The field is written by
 * SetValue and returned by GetValue, and the default is a zero vector in a dimensionless unit.
 */
using System;

using Analytics.Mathphysics;
using Physics.Units;
using Physics.Values;

namespace Analytics.Variables
{
    public class PhysicalVectorVariable : IndexedVariable
    {
        /// <summary>
        /// Null until a value is set; GetItemValue and ValueToString need it assigned.
        /// </summary>
        protected VectorValue vector;

        protected override Type GetBaseType()
        {
            return PhysicalTypes.PhysicalScalarType;
        }

        protected override int GetIndexCount()
        {
            return 1;
        }

        protected override bool GetSlicingImplemented()
        {
            return false;
        }

        public override object GetItemValue(int[] indexes)
        {
            // Passes the index straight to the VectorValue indexer, with no range check here.
            return vector[indexes[0]];
        }

        public override Type GetItemType(int[] indexes)
        {
            return PhysicalTypes.PhysicalScalarType;
        }

        protected override Type GetValueType()
        {
            return PhysicalTypes.PhysicalVectorType;
        }

        protected override object GetValue()
        {
            return vector;
        }

        protected override void SetValue(object value)
        {
            // The cast throws InvalidCastException for a value that is not a VectorValue, while a
            // null value is accepted and leaves the field null.
            vector = (VectorValue)value;
        }

        protected override string ValueToString()
        {
            return vector.ToString();
        }

        public override object Default()
        {
            return new VectorValue(new Dimensionless(), Mathematics.LA.Vector3D.Zero);
        }

        public PhysicalVectorVariable(string aName)
            : base(aName)
        {
        }

        public PhysicalVectorVariable(string aName, VectorValue aValue)
            : base(aName, aValue)
        {
        }
    }
}
