/*
 * A scalar variable that stores a unit rather than a numeric value. Its value type is Unit, its
 * default is a dimensionless unit, and the constructors pass the name and an optional unit to
 * ScalarVariable.
 */
using System;

using Analytics.Mathphysics;
using Physics.Units;

namespace Analytics.Variables
{
    public class UnitVariable : ScalarVariable
    {
        protected override Type GetValueType()
        {
            return PhysicalTypes.UnitType;
        }

        public override object Default()
        {
            return new Dimensionless();
        }

        public UnitVariable(string aName)
            : base(aName)
        {
        }

        public UnitVariable(string aName, Unit aValue)
            : base(aName, aValue)
        {
        }
    }
}
