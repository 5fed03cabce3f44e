/*
 * Validates a depth interval property by building a Range from its top and bottom depths in meters
 * and passing it to the start-less-than-end check. Values that aren't a DepthInterval, including
 * null, pass.
 */
using System;
using TALBERO.WPF.Validators;
using System.ComponentModel.DataAnnotations;
using TALBERO.Base.Structures;
using Range = TALBERO.Base.Structures.Range;

namespace TALBERO.Data.Validation
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NotEmptyDepthIntervalAttribute : StartLessThanEndAttribute
    {
        public NotEmptyDepthIntervalAttribute()
        {
            // A failure shows the IncorrectDepth resource text.
            ErrorMessageResourceType = typeof(DataResources);
            ErrorMessageResourceName = "IncorrectDepth";
        }

        public override bool IsValid(object value)
        {
            var depthInterval = value as DepthInterval;
            if (depthInterval != null)
            {
                return base.IsValid(new Range(depthInterval.Top.Meter, depthInterval.Bottom.Meter));
            }
            return true;
        }
    }
}
