/*
 * Binding converter between Tensor3D and a text form. Convert returns the tensor's ToString.
 * ConvertBack strips surrounding parentheses, splits the rest on spaces into exactly nine real
 * numbers, and fills a 3×3 tensor row by row. It throws ArgumentException for a non-tensor source
 * and FormatException for malformed text.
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
    /// A class used to convert between a Tensor3D and a string
    /// </summary>
    [ValueConversion(typeof(Tensor3D), typeof(string))]
    public class TensorConverter : IValueConverter
    {
        /// <summary>
        /// One shared parenthesis pair serves both as the surrounder to strip and as the bracket
        /// set for splitting.
        /// </summary>
        private static List<SymbolPair> brackets = new List<SymbolPair>(new SymbolPair[] { new SymbolPair('(', ')') });

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is Tensor3D)
            {
                Tensor3D v = (Tensor3D)value;
                string s = v.ToString();
                return s;
            }
            else
                throw new ArgumentException("Argument not Tensor3D.");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double temp;
            string s = (string)value;
            // Starts as NaN, but every one of the nine cells is overwritten before the tensor is
            // returned, because any bad token throws first.
            Tensor3D v = Tensor3D.NaN;

            s = global::Analytics.Syntactic.Parser.RemoveSurrounders(s, brackets[0], brackets);
            List<string> scalars = global::Analytics.Syntactic.Parser.SplitMultilevel(s, ' ', brackets, true);
            // Exactly nine tokens are required; a null list or any other count is rejected with
            // the whole stripped string in the message.
            if ((scalars != null) && (scalars.Count == 9))
            {
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                    {
                        // Tokens are read row-major: for i = 1, j = 2 the index is 5, the sixth
                        // token, which is stored at v[2, 3].
                        int index = 3 * i + j;
                        if (global::Analytics.Syntactic.Parser.IsReal(scalars[index], out temp))
                        {
                            // The tensor indexer is 1-based, hence the +1 on both loop counters.
                            v[i + 1, j + 1] = temp;
                        }
                        else
                            throw new FormatException(string.Format("String '{0}' has incorrect format.", scalars[index]));
                    }
                return v;
            }
            else
                throw new FormatException(string.Format("String '{0}' has incorrect format.", s));
        }
    }
}
