using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using TALBERO.Base.Properties;

namespace TALBERO.Base.Structures
{
    /// <summary>
    /// Range structure.
    /// </summary>
    [Serializable] 
    public struct Range
    {
        /// <summary>
        /// Range constructor.
        /// </summary>
        /// <param name="start">Range start.</param>
        /// <param name="end">Range end.</param>
        public Range(double start, double end)
        {
            this.start = start;
            this.end = end;
        }


        private double start;
        /// <summary>
        /// Range start.
        /// </summary>
        public double Start
        {
            get { return start; }
            set { start = value; }
        }


        private double end;
        /// <summary>
        /// Range end.
        /// </summary>
        public double End
        {
            get { return end; }
            set { end = value; }
        }


        /// <summary>
        /// Range middle point.
        /// </summary>
        public double Middle
        {
            // (1 + 4) / 2.0 = 2.5 with no rounding, unlike IndexRange.Middle.
            get { return (Start + End) / 2.0; }
        }


        /// <summary>
        /// Range intersect.
        /// </summary>
        /// <param name="range">Intersect range.</param>
        /// <param name="intersectRange">Out intersect range.</param>
        /// <returns>Return owner value.</returns>
        public bool Intersect(Range range, out Range intersectRange)
        {
            // Initialize out range.
            intersectRange = new Range();

            // If not normalize return false.
            if (!IsNormalize || !range.IsNormalize)
            {
                return false;
            }
                
            // Define intersect range.
            intersectRange.Start = Start < range.Start ? range.Start : Start;
            // Ends are inclusive, so (0, 1) and (1, 2) intersect as (1, 1) with true. On disjoint
            // input the reversed result is still written out.
            intersectRange.End = End < range.End ? End : range.End;
            
            // Return true if range normalize else false.
            return intersectRange.IsNormalize;
        }
        
        
        /// <summary>
        /// Range length.
        /// </summary>
        public double Length
        {
            // This is End minus Start with no +1, unlike IndexRange.Count. (2, 5) has Length 3,
            // and a reversed range gives a negative length.
            get { return (End - Start); }
            // Keeps Start and moves End. A negative value produces a reversed range.
            set { End = Start + value; }
        }


        /// <summary>
        /// Check is range normalize.
        /// </summary>
        public bool IsNormalize
        {
            // Any comparison with NaN is false. A range with a NaN end is therefore never
            // normalized, and == is false even against itself.
            get { return (Start <= End); }
        }


        /// <summary>
        /// Normolize range (if start greater end swap values).
        /// </summary>
        public void Normalize()
        {
            // Mutates in place and has no effect when called on a copy.
            if (!IsNormalize)
            {
                double temp = Start;
                Start = End;
                End = temp;
            }
        }


        /// <summary>
        /// Check range include other range.
        /// </summary>
        /// <param name="range">Other range.</param>
        /// <returns>True if range includes.</returns>
        public bool Include(Range range)
        {
            if (!range.IsNormalize)
                return false;

            return Include(range.Start) && Include(range.End);
        }


        /// <summary>
        /// Check range include value.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns>True if range includes value.</returns>
        public bool Include(double value)
        {
            return Start <= value && value <= End;
        }


        /// <summary>
        /// Check ranges not equal.
        /// </summary>
        /// <param name="left">Left compare range.</param>
        /// <param name="right">Right compare range.</param>
        /// <returns>True if ranges not equals.</returns>
        public static bool operator !=(Range left, Range right)
        {
            return (left.Start != right.Start) || (left.End != right.End);
        }
        
        
        /// <summary>
        /// Check ranges equal.
        /// </summary>
        /// <param name="left">Left compare range.</param>
        /// <param name="right">Right compare range.</param>
        /// <returns>True if ranges equals.</returns>
        public static bool operator ==(Range left, Range right)
        {
            // Doubles are compared exactly, so an end of 0.1 + 0.2 does not equal an end of 0.3.
            return (left.Start == right.Start) && (left.End == right.End);
        }
        
        /// <summary>
        /// SubRange to string representation.
        /// </summary>
        /// <returns>String representation.</returns>
        public override string ToString()
        {
            return ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// SubRange to string representation in the given culture.
        /// </summary>
        /// <param name="provider">Culture of the numbers.</param>
        /// <returns>String representation.</returns>
        public string ToString(IFormatProvider provider)
        {
            return start.ToString(provider) + " - " + end.ToString(provider);
        }


        /// <summary>
        /// Equals object.
        /// </summary>
        /// <param name="obj">Compare object.</param>
        /// <returns>True if objects equals.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType()) 
            {
                return false;
            }

            Range t = (Range)obj;
            return (this == t);
        }
        
        
        /// <summary>
        /// Get object hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
    
    
    /// <summary>
    /// Range converter.
    /// </summary>
    [ValueConversion(typeof(Range), typeof(string))]
    public class RangeConverter : ValidationRule, IValueConverter
    {
        /// <summary>
        /// The default limit of (Double.MinValue, Double.MaxValue) accepts any normalized range of
        /// finite values. The check only restricts input once MaximumRange is set.
        /// </summary>
        private Range maximumRange =
            new Range(Double.MinValue, Double.MaxValue);

        /// <summary>
        /// Value convert.
        /// </summary>
        /// <param name="value">Object to convert.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Converter parameter.</param>
        /// <param name="culture">Current culture.</param>
        /// <returns>Converted object.</returns>
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed Range, or the unboxing cast throws. The output uses the
            // binding culture and the " - " separator.
            return ((Range)value).ToString(culture);
        }
        

        /// <summary>
        /// Value convert back.
        /// </summary>
        /// <param name="value">Object to convert.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Converter parameter.</param>
        /// <param name="culture">Current culture.</param>
        /// <returns>Converted object.</returns>
        public virtual object ConvertBack(object value, Type targetType,
                                        object parameter, CultureInfo culture)
        {
            // Only spaces are trimmed. The value must be non-null, since ToString is called on it.
            string str = value.ToString().Trim (new char [] {' '});

            // At least two characters are needed so there is room for a separator after position
            // 0.
            if (str.Length <= 1)
            {
                // UnsetValue tells the binding that conversion failed, so the source is not
                // updated.
                return System.Windows.DependencyProperty.UnsetValue;
            }
            
            // The search starts at index 1, so a leading minus sign on the start value is not
            // taken as the separator. "-5 - 10" splits into "-5 " and " 10".
            int index = str.IndexOf('-', 1); 
            
            if (index == -1)
            {
                return System.Windows.DependencyProperty.UnsetValue;
            }
            
            
            string startStr = str.Substring(0, index);
            string endStr = str.Substring(index + 1);
            double start, end;

            // NumberStyles.Any allows surrounding whitespace, signs, thousands separators and
            // currency symbols. A second minus after the separator stays with the end value, so
            // "1--2" yields (1, -2).
            if (double.TryParse(startStr, System.Globalization.NumberStyles.Any, culture, out start) &&
                double.TryParse(endStr, System.Globalization.NumberStyles.Any, culture, out end))
            {
                // There is no order or bound check here; Validate applies those.
                Range range = new Range(start, end);
                return range;
            }


            return System.Windows.DependencyProperty.UnsetValue;
        }


        /// <summary>
        /// Validate range.
        /// </summary>
        /// <param name="value">Validate object.</param>
        /// <param name="cultureInfo">Validate culture.</param>
        /// <returns>Validation result.</returns>
        public override System.Windows.Controls.ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // The parsing from ConvertBack is repeated here because a validation rule at the
            // default step runs on the raw text, before conversion.
            string str = value.ToString().Trim(new char[] { ' ' });

            if (str.Length <= 1)
            {
                return new ValidationResult(false, Resources.InvalidRangeFormat);
            }

            int index = str.IndexOf('-', 1);

            if (index == -1)
            {
                return new ValidationResult(false, Resources.InvalidRangeFormat);
            }


            string startStr = str.Substring(0, index);
            string endStr = str.Substring(index + 1);
            double start, end;

            if (double.TryParse(startStr, System.Globalization.NumberStyles.Any, cultureInfo, out start) &&
                double.TryParse(endStr, System.Globalization.NumberStyles.Any, cultureInfo, out end))
            {
                Range range = new Range(start, end);

                // Checks run in this order: format, start not above end, containment in
                // MaximumRange, then LowBound. The first failure supplies the message.
                if (!range.IsNormalize)
                {
                    return new ValidationResult(false, Resources.InvalidRange);
                }

                if (!MaximumRange.Include(range))
                {
                    string message = Resources.RangeMustBeLimited + MaximumRange.ToString();
                    return new ValidationResult(false, message);
                }

                // Only Start is tested. The range is normalized by this point, so End is at least
                // Start and also meets the bound.
                if (range.Start < LowBound)
                {
                    string message = string.Format(CultureInfo.CurrentUICulture, Resources.ValueMustGreaterOrEqualThan, LowBound);
                    return new ValidationResult(false, message);
                }

                return new ValidationResult(true, null);
            }


            return new ValidationResult(false, Resources.InvalidRangeFormat);
        }


        /// <summary>
        /// This is internal. Outside the assembly it is set through RangeBinding.MaximumRange.
        /// </summary>
        internal Range MaximumRange
        {
            get { return maximumRange; }
            set { maximumRange = value; }
        }


        /// <summary>
        /// The Double.MinValue default means the lower bound rejects no parsed finite start until
        /// it is set.
        /// </summary>
        private double lowBound = Double.MinValue;
        /// <summary>
        /// Low bound range.
        /// </summary>
        public double LowBound
        {
            get { return lowBound; }
            set { lowBound = value; }
        }
    }
    
    
    /// <summary>
    /// Range binding class.
    /// </summary>
    public class RangeBinding : Binding
    {
        /// <summary>
        /// One instance serves as both converter and validation rule, so MaximumRange and LowBound
        /// set on the binding reach both roles.
        /// </summary>
        RangeConverter rangeConverter = new RangeConverter();
        public RangeBinding()
        {
            this.ValidatesOnExceptions = true;
            this.Converter = rangeConverter;
            this.ValidationRules.Add(rangeConverter);
            // ExceptionValidationRule reports exceptions thrown while the source is updated, for
            // example by the bound property's setter.
            this.ValidationRules.Add(new ExceptionValidationRule());
            this.ValidatesOnDataErrors = true;
        }
        
        /// <summary>
        /// Range property.
        /// </summary>
        public Range MaximumRange 
        {
            get { return rangeConverter.MaximumRange; }
            set { rangeConverter.MaximumRange = value; }
        }
        
        /// <summary>
        /// Range low bound.
        /// </summary>
        public double LowBound
        {
            get { return rangeConverter.LowBound; }
            set { rangeConverter.LowBound = value; }
        }
    }
}
