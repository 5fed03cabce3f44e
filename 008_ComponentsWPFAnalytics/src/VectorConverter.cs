/*
 * Binding converter between Vector3D and a text form. Convert returns the vector's ToString.
 * ConvertBack strips surrounding parentheses, splits the rest on spaces into exactly three real
 * numbers, and stores them as the vector's components. It throws ArgumentException for a
 * non-vector source and FormatException for malformed text.
 */
namespace Components.WPF.Analytics
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Data;

    using Mathematics.LA;
    using global::Physics.Formatting;
    using global::Physics.Values;
    using global::Physics.Units;
    using global::Analytics.Syntactic;

    /// <summary>
    /// A class used to convert between a Vector3D and a string
    /// </summary>
    [ValueConversion(typeof(Vector3D), typeof(string))]
    public class VectorConverter : IValueConverter
    {
        /// <summary>
        /// One shared parenthesis pair serves both as the surrounder to strip and as the bracket
        /// set for splitting.
        /// </summary>
        private static List<SymbolPair> brackets = new List<SymbolPair>(new SymbolPair[] { new SymbolPair('(', ')') });

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is Vector3D)
            {
                Vector3D v = (Vector3D)value;
                string s = v.ToString();
                return s;
            }
            else
                throw new ArgumentException("Argument not Vector3D.");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double temp;
            string s = (string)value;
            // Starts as NaN, but all three components are overwritten before return, since a bad
            // token throws first.
            Vector3D v = Vector3D.NaN;

            s = global::Analytics.Syntactic.Parser.RemoveSurrounders(s, brackets[0], brackets);
            List<string> scalars = global::Analytics.Syntactic.Parser.SplitMultilevel(s, ' ', brackets, true);
            // Exactly three tokens are required; a null list or another count, such as two or
            // four, is rejected with the stripped string in the message.
            if ((scalars != null) && (scalars.Count == 3))
            {
                for (int i = 0; i < 3; i++)
                {
                    // Each token must read as a real number; the first one that does not is named
                    // in the exception.
                    if (global::Analytics.Syntactic.Parser.IsReal(scalars[i], out temp))
                    {
                        // The vector indexer is 1-based, so the token at position 0 becomes
                        // component v[1] and position 2 becomes v[3].
                        v[i + 1] = temp;
                    }
                    else
                        throw new FormatException(string.Format("String '{0}' has incorrect format.", scalars[i]));
                }
                return v;
            }
            else
                throw new FormatException(string.Format("String '{0}' has incorrect format.", s));
        }
    }
}
