/*
 * Looks up the value paired with a key: scans `from` for the first entry equal to `by` and returns
 * the element at the same index in `values`, or null if nothing matches.
 */
using System;

namespace TALBERO.Base.Structures
{
    /// <summary>
    /// Сопоставление строк
    /// </summary>
    public static class StringsAssociation
    {
        /// <summary>
        /// Возвращает показатель, сопоставленный текущему
        /// </summary>
        /// <param name="from">Исходные индикаторы</param>
        /// <param name="values">Значения индикаторов</param>
        /// <param name="by">Текущий индикатор</param>
        /// <returns></returns>
        public static string FindBy(string[] from, string[] values, string by)
        {
            if (from == null)
            {
                throw new ArgumentNullException("from");
            }

            if (values == null)
            {
                throw new ArgumentNullException("values");
            }

            String value = null;

            for (int i = 0; i < from.Length; i++)
            {
                // String equality compares contents ordinally, and a null `by` matches a null
                // entry.
                if (from[i] == by)
                {
                    // A match past the end of `values` gives null rather than an exception, e.g.
                    // from {"a","b"}, values {"1"}, by "b".
                    if (i >= values.Length)
                        break;
                    value = values[i];
                    break;
                }
            }

            return value;
        }
    }
}
