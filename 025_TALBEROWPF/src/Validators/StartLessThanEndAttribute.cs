using System;
using System.ComponentModel.DataAnnotations;
using TALBERO.Base;
using Range = TALBERO.Base.Structures.Range;

namespace TALBERO.WPF.Validators
{
    /// <summary>
    /// A Range is valid only when its Start is strictly less than its End. Null and values of other
    /// types pass, so a derived attribute can turn its own type into a Range first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public class StartLessThanEndAttribute : ValidationAttribute
    {
        public StartLessThanEndAttribute()
            : base(() => Resources.InvalidRange)
        {
        }

        public override bool IsValid(object value)
        {
            if (value is Range)
            {
                var range = (Range)value;
                return range.Start < range.End;
            }
            return true;
        }
    }
}
