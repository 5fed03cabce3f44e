/*
 * Declares a second "Convert" function that works on a bare real number. Two unit parameters give
 * the source and target units. The result is the number converted by Unit.Convert, or null when
 * the units are not convertible.
 */
using System;
using System.Text;
using Analytics.Mathphysics;
using Physics.Units;

namespace Analytics.Functions
{
    public sealed class UnitConvert : Function
    {
        protected override string GetName()
        {
            return "Convert";
        }

        protected override int GetArgumentCount()
        {
            return 1;
        }

        protected override Type[] GetArgumentTypes()
        {
            return new Type[] { Types.RealType };
        }

        protected override int GetParameterCount()
        {
            return 2;
        }
        
        protected override Type[] GetParameterTypes()
        {
            return new Type[] { PhysicalTypes.UnitType, PhysicalTypes.UnitType };
        }

        protected override Type GetResultType()
        {
            return Types.RealType;
        }

        protected override object DoCalculate(object[] parameters, object[] arguments)
        {
            double arg = (double)arguments[0];
            // Order matters: parameters[0] is the unit the number is in, and parameters[1] is the
            // unit wanted.
            Unit src = (Unit)parameters[0];
            Unit dst = (Unit)parameters[1];

            // Declared as object so it can hold either null, when Unit.Convertible refuses the
            // pair, or the value returned by Unit.Convert.
            object result = null;
            if (Unit.Convertible(src, dst))
            {
                result = Unit.Convert(src, dst, arg);
            }
            return result;
        }
    }
}
