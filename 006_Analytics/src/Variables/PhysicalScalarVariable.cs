/*
 * A scalar variable whose value is a physical scalar. Its default is zero in a dimensionless unit,
 * and the constructors pass the name and an optional initial value to ScalarVariable.
 */
using System;

using Analytics.Mathphysics;
using Physics.Units;
using Physics.Values;

namespace Analytics.Variables
{
    public class PhysicalScalarVariable : ScalarVariable
    {
        protected override Type GetValueType()
        {
            return PhysicalTypes.PhysicalScalarType;
        }

        public override object Default()
        {
            return new ScalarValue(new Dimensionless(),0);
        }

        public PhysicalScalarVariable(string aName)
            : base(aName)
        {
        }

        public PhysicalScalarVariable(string aName, ScalarValue aValue)
            : base(aName, aValue)
        {
        }
    }
}
