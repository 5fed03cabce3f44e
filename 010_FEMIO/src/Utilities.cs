#region Usings

using System;
using System.Linq;
using System.Text;
using FEM.Core;
using System.IO;
using Mathematics.LA;
using System.Globalization;

#endregion

namespace FEM.IO
{
    /// <summary>
    /// Methods that do helpful things.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Splits a given string into an array of substrings, by the space character. Empty entries are removed from the output.
        /// </summary>
        /// <param name="line"></param>
        /// <returns>an array of substrings</returns>
        public static string[] SplitLine(string line)
        {
            // Only the space character separates fields, so a tab stays part of a token and makes
            // that field fail to parse. Runs of spaces and leading spaces collapse, which lets the
            // writers pad numbers to fixed widths.
            return line.Split(new Char[] { ' ' },StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Creates a <see cref="StreamReader"/> for input from a given file.
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static StreamReader CreateReader(string filepath)
        {
            // Reads as UTF-8, matching CreateWriter, so header and section titles compare as they
            // were written.
            StreamReader sreader = new StreamReader(filepath, Encoding.UTF8);
            return sreader;
        }

        /// <summary>
        /// Creates a <see cref="StreamWriter"/> for output to a given file.
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static StreamWriter CreateWriter(string filepath)
        {
            // The false argument overwrites an existing file rather than appending to it.
            StreamWriter swriter = new StreamWriter(filepath, false, Encoding.UTF8);
            return swriter;
        }
        #region Index Lines

        /// <summary>
        /// Parses an index line: A line that contains a number followed by a certain number of indexes.
        /// </summary>
        /// <param name="line"></param>
        /// <param name="indexcount"></param>
        /// <param name="number"></param>
        /// <param name="indexes"></param>
        /// <returns></returns>
        public static bool ParseIndexLine(string line, int indexcount, ref int number, ref int[] indexes)
        {
            string[] strarr = SplitLine(line);
            // The token count must be exactly the index count plus one leading number; an extra or
            // missing column rejects the whole line.
            bool successful = strarr != null && strarr.Length == indexcount + 1;
            if (successful)
            {
                if (!int.TryParse(strarr[0], out number))
                {
                    successful = false;
                }
                // All columns are still parsed after a failure, so indexes may be partly filled
                // even when false is returned. The caller must supply an array of at least
                // indexcount entries.
                int i;
                for (int c = 1; c <= indexcount; c++)
                {
                    if (!int.TryParse(strarr[c], out i))
                    {
                        successful = false;
                    }
                    indexes[c - 1] = i;
                }
            }
            return successful;
        }

        /// <summary>
        /// Composes an index line: A line that contains a number followed by a certain number of indexes.
        /// </summary>
        /// <param name="indexcount"></param>
        /// <param name="number"></param>
        /// <param name="indexes"></param>
        /// <returns></returns>
        public static string BuildIndexLine(int indexcount, int number, int[] indexes)
        {
            // Fields are joined by three spaces after the six-wide right-aligned number, e.g. 7
            // with indexes 1,2,3 gives "     7        1        2        3".
            string line = NumberToString(number);
            for (int i = 0; i < indexcount; i++)
            {
                line += string.Format("   {0}", NumberToString(indexes[i]));
            }
            return line;
        }
        #endregion
        #region Scalar Lines
        /// <summary>
        /// Parses a scalar line: A line that contains a number followed by a scalar value.
        /// </summary>
        /// <param name="line"></param>
        /// <param name="number"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool ParseScalarLine(string line, ref int number, ref double value)
        {
            string[] strarr = SplitLine(line);
            // Exactly two tokens are required: the number and one value.
            bool successful = strarr != null && strarr.Length == 2;
            if (successful)
            {
                if (!int.TryParse(strarr[0], out number))
                {
                    successful = false;
                }
                // NumberStyles.Any with the invariant culture accepts the exponent form written by
                // ValueToString and always uses '.' as the decimal point, whatever the machine
                // locale.
                if (!double.TryParse(strarr[1], NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                {
                    successful = false;
                }
            }
            return successful;
        }

        /// <summary>
        /// Formats a number right-aligned to a width of six characters.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private static string NumberToString(int number)
        {
            // The invariant culture keeps locale-specific formatting out of the file. Numbers
            // wider than six characters are not cut off; they just push the later columns right.
            string t = number.ToString("G", CultureInfo.InvariantCulture);
            t = string.Format("{0, 6}", t);
            return t;
        }
        private static string ValueToString(double value)
        {
            // E16 gives 17 significant digits, enough to round-trip any double exactly, e.g. 1.5
            // becomes "1.5000000000000000E+000".
            string t = value.ToString("E16", CultureInfo.InvariantCulture);
            // A leading space for non-negative values stands in for the minus sign, so columns
            // line up. NaN fails this test and gets no padding.
            if (value >= 0)
            {
                t = " " + t;
            }
            return t;
        }
        public static string BuildScalarLine(int number, double value)
        {
            string line = string.Format("{0}   {1}", NumberToString(number), ValueToString(value));
            return line;
        }
        #endregion
        #region Vector Lines

        public static bool ParseVectorLine(string line, ref int number, ref Vector3D value)
        {
            string[] strarr = SplitLine(line);
            // The number plus three components gives exactly four tokens.
            bool successful = strarr != null && strarr.Length == 4;
            if (successful)
            {
                if (!int.TryParse(strarr[0], out number))
                {
                    successful = false;
                }
                // Parsing goes straight into the fields of the ref struct, so a failed line can
                // leave value partly overwritten.
                if (!double.TryParse(strarr[1], NumberStyles.Any, CultureInfo.InvariantCulture, out value.X1))
                {
                    successful = false;
                }
                if (!double.TryParse(strarr[2], NumberStyles.Any, CultureInfo.InvariantCulture, out value.X2))
                {
                    successful = false;
                }
                if (!double.TryParse(strarr[3], NumberStyles.Any, CultureInfo.InvariantCulture, out value.X3))
                {
                    successful = false;
                }
            }
            return successful;
        }

        /// <summary>
        /// Composes a vector line: A line that contains a number followed by a vector.
        /// </summary>
        /// <param name="number"></param>
        /// <param name="value"></param>
        public static string BuildVectorLine(int number, Vector3D value)
        {
            string line = string.Format("{0}   {1}  {2}  {3}", NumberToString(number), ValueToString(value.X1), ValueToString(value.X2), ValueToString(value.X3));
            return line;
        }

        #endregion
        #region Tensor Lines

        public static bool ParseTensorLine(string line, ref int number, ref Tensor3D value)
        {
            string[] strarr = SplitLine(line);
            // The number plus nine components in row-major order, X11 through X33, gives ten
            // tokens.
            bool successful = strarr != null && strarr.Length == 10;
            if (successful)
            {
                if (!int.TryParse(strarr[0], out number))
                {
                    successful = false;
                }
                if (!double.TryParse(strarr[1], NumberStyles.Any, CultureInfo.InvariantCulture, out value.X11))
                {
                    successful = false;
                }
                if (!double.TryParse(strarr[2], NumberStyles.Any, CultureInfo.InvariantCulture, out value.X12))
                {
                    successful = false;
                }
                if (!double.TryParse(strarr[3], NumberStyles.Any, CultureInfo.InvariantCulture, out value.X13))
                {
                    successful = false;
                }
                if (!double.TryParse(strarr[4], NumberStyles.Any, CultureInfo.InvariantCulture, out value.X21))
                {
                    successful = false;
                }
                if (!double.TryParse(strarr[5], NumberStyles.Any, CultureInfo.InvariantCulture, out value.X22))
                {
                    successful = false;
                }
                if (!double.TryParse(strarr[6], NumberStyles.Any, CultureInfo.InvariantCulture, out value.X23))
                {
                    successful = false;
                }
                if (!double.TryParse(strarr[7], NumberStyles.Any, CultureInfo.InvariantCulture, out value.X31))
                {
                    successful = false;
                }
                if (!double.TryParse(strarr[8], NumberStyles.Any, CultureInfo.InvariantCulture, out value.X32))
                {
                    successful = false;
                }
                if (!double.TryParse(strarr[9], NumberStyles.Any, CultureInfo.InvariantCulture, out value.X33))
                {
                    successful = false;
                }
            }
            return successful;
        }

        /// <summary>
        /// Composes a tensor line: A line that contains a number followed by a tensor.
        /// </summary>
        /// <param name="number"></param>
        /// <param name="value"></param>        
        public static string BuildTensorLine(int number, Tensor3D value)
        {
            // Components are written row by row in the same order ParseTensorLine reads them.
            string line = string.Format("{0}   {1}  {2}  {3}  {4}  {5}  {6}  {7}  {8}  {9}", NumberToString(number), ValueToString(value.X11), ValueToString(value.X12), ValueToString(value.X13), ValueToString(value.X21), ValueToString(value.X22), ValueToString(value.X23), ValueToString(value.X31), ValueToString(value.X32), ValueToString(value.X33));
            return line;
        }
        #endregion
    }
}
