/*
 * Recognises and evaluates physical literals in parser input. A unit literal is bracketed text; a
 * scalar is a real followed by a bracketed unit; vectors and tensors are three or nine
 * space-separated reals followed by a bracketed unit. Each Is* predicate is registered alongside
 * its Evaluate* method and repeats the same parsing. The vector and tensor pairs share
 * TryGetVectorData. Every method depends on PhysicalValue.UnitConverter and returns false or null
 * while it is null.
 */
using System;

using Analytics.Mathphysics;
using Analytics.Syntactic;
using Physics.Units;
using Physics.Values;

namespace Analytics.Variables
{
    public static class PhysicalLiterals
    {
        public static bool IsUnit(string literal)
        {
            if (PhysicalValue.UnitConverter == null)
            {
                return false;
            }
            string arg;
            // IsSurrounded checks the bracket pair around the literal and hands back the text
            // between the brackets in arg.
            if (!Parser.IsSurrounded(literal, Elements.TriangleBrackets, Elements.Brackets, out arg))
            {
                return false;
            }
            string tail;
            Unit un = PhysicalValue.UnitConverter.ConvertString(arg, out tail);
            // Any leftover text reported in tail is ignored; the literal counts as a unit as soon
            // as ConvertString returns a unit.
            return un != null;
        }

        public static object EvaluateUnit(string value, out Type t)
        {
            // t stays null only when there is no converter; otherwise it is set to UnitType even
            // if ConvertString returns null.
            t = null;
            if (PhysicalValue.UnitConverter == null)
            { 
                return null; 
            }
            string arg = Parser.RemoveSurrounders(value, Elements.TriangleBrackets, Elements.Brackets);
            string tail;
            Unit un = PhysicalValue.UnitConverter.ConvertString(arg, out tail);
            t = PhysicalTypes.UnitType;
            return un;
        }

        public static bool IsScalar(string literal)
        {
            if (PhysicalValue.UnitConverter == null) return false;
            PairIndexes indexes;
            if (!Parser.FindPairMultilevel(literal, 0, Elements.TriangleBrackets, Elements.Brackets, out indexes))
            {
                return false;
            }
            // These checks enforce the value-then-unit shape. Something must precede the opening
            // bracket (Index1 > 0), the brackets must hold at least one character, and the closing
            // bracket must be the last character, so any text after the unit is rejected.
            if (indexes.Index1 <= 0 || indexes.LengthInside < 1 || indexes.Index2 != literal.Length - 1) return false;
            // The range 0 to Index1 - 1 covers everything before the opening bracket, which is the
            // number text.
            PairIndexes indexes1 = new PairIndexes(0, indexes.Index1 - 1);
            string val = Parser.GetSubstring(literal, indexes1);
            string un = Parser.GetSubstringInside(literal, indexes);
            // Only spaces are trimmed; tabs or other whitespace remain in the text passed to
            // IsReal and ConvertString.
            val = val.Trim(' ');
            un = un.Trim(' ');
            string tail;
            bool result = Parser.IsReal(val) && PhysicalValue.UnitConverter.ConvertString(un, out tail) != null;
            return result;
        }

        /// <summary>
        /// Repeats the IsScalar checks but keeps the parsed number and unit. Any failing step
        /// returns null with t still null.
        /// </summary>
        public static object EvaluateScalar(string value, out Type t)
        {
            t = null;
            if (PhysicalValue.UnitConverter == null) return null;
            PairIndexes indexes;
            if (!Parser.FindPairMultilevel(value, 0, Elements.TriangleBrackets, Elements.Brackets, out indexes))
            {
                return null;
            }
            if (indexes.Index1 <= 0 || indexes.LengthInside < 1 || indexes.Index2 != value.Length - 1) return null;
            PairIndexes indexes1 = new PairIndexes(0, indexes.Index1 - 1);
            string val = Parser.GetSubstring(value, indexes1);
            string un = Parser.GetSubstringInside(value, indexes);
            val = val.Trim(' ');
            un = un.Trim(' ');
            double spval;
            bool isReal = Parser.IsReal(val, out spval);
            if (!isReal) return null;
            string tail;
            Unit spun = PhysicalValue.UnitConverter.ConvertString(un, out tail);
            if (spun == null) return null;
            // t is set only after both parts have parsed, so a non-null result always comes with
            // PhysicalScalarType.
            t = PhysicalTypes.PhysicalScalarType;
            return new ScalarValue(spun, spval);
        }

        /// <summary>
        /// Parses numbers followed by a bracketed unit, with the number list optionally wrapped in
        /// round parentheses. Returns true only when exactly count numbers parse and the unit
        /// converts. On false, unit and data may already hold partial results, so callers should
        /// read them only on success.
        /// </summary>
        public static bool TryGetVectorData(string literal, int count, out double[] data, out Unit unit)
        {
            data = null;
            unit = null;
            if (PhysicalValue.UnitConverter == null) return false;
            PairIndexes indexes;
            if (!Parser.FindPairMultilevel(literal, 0, Elements.TriangleBrackets, Elements.Brackets, out indexes))
            {
                return false;
            }
            if (indexes.Index1 <= 0 || indexes.LengthInside < 1 || indexes.Index2 != literal.Length - 1) return false;
            PairIndexes indexes1 = new PairIndexes(0, indexes.Index1 - 1);
            string vec = Parser.GetSubstring(literal, indexes1);
            string unit_string = Parser.GetSubstringInside(literal, indexes);
            vec = vec.Trim(' ');
            unit_string = unit_string.Trim(' ');

            // Strips surrounding round parentheses from the number list; for example, "(1 2 3)"
            // becomes "1 2 3".
            vec = Parser.RemoveSurrounders(vec, new SymbolPair('(', ')'), Elements.Brackets);

            // Splitting on single spaces turns a double space into an empty entry. For example, "1
            // 2 3" yields four entries and is rejected when count is 3.
            string[] pv = vec.Split(' ');
            bool ok = pv != null && pv.Length == count;
            if (!ok) return false;
            string tail;
            // The unit is parsed before the numbers, so a bad unit fails before data is allocated.
            unit = PhysicalValue.UnitConverter.ConvertString(unit_string, out tail);
            ok = unit != null;
            if (ok)
            {
                data = new double[count];
                for (int i = 0; i < count; i++)
                {
                    // The loop stops at the first entry that is not a real, leaving ok false and
                    // data partly filled.
                    ok = Parser.IsReal(pv[i], out data[i]);
                    if (!ok) break;
                }
            }
            return ok;
        }

        /// <summary>
        /// A vector literal is exactly three numbers plus a unit.
        /// </summary>
        public static bool IsVector(string literal)
        {
            double[] data;
            Unit unit;
            return TryGetVectorData(literal, 3, out data, out unit);
        }

        public static object EvaluateVector(string value, out Type t)
        {
            object result = null;
            t = null;
            double[] data;
            Unit unit;
            bool ok = TryGetVectorData(value, 3, out data, out unit);
            if (ok)
            {
                // The vector starts as Vector3D.NaN and all three components are overwritten. The
                // indexer is used 1-based, so data[i] goes to component i + 1.
                Mathematics.LA.Vector3D vector = Mathematics.LA.Vector3D.NaN;
                for (int i = 0; i < 3; i++)
                {
                    vector[i + 1] = data[i];
                }
                result = new VectorValue(unit, vector);
                // t is the runtime type of the created value, so it is VectorValue here.
                t = result.GetType();
            }
            return result;
        }

        /// <summary>
        /// A tensor literal is exactly nine numbers plus a unit, parsed the same way as a vector.
        /// </summary>
        public static bool IsTensor(string literal)
        {
            double[] data;
            Unit unit;
            return TryGetVectorData(literal, 3 * 3, out data, out unit);
        }

        public static object EvaluateTensor(string value, out Type t)
        {
            object result = null;
            t = null;
            double[] data;
            Unit unit;
            bool ok = TryGetVectorData(value, 3 * 3, out data, out unit);
            if (ok)
            {
                Mathematics.LA.Tensor3D tensor = Mathematics.LA.Tensor3D.NaN;
                int index;
                for (int i = 0; i < 3 * 3; i++)
                {
                    index = i + 1;
                    // Maps the flat list row by row onto 1-based indices: row (index-1)/3+1 and
                    // column (index-1)%3+1. For example, i = 5 gives index 6, row 2, column 3, so
                    // the literal lists the three rows in order.
                    tensor[(index - 1) / 3 + 1, (index - 1) % 3 + 1] =
                            data[i];
                }
                result = new TensorValue(unit, tensor);
                t = result.GetType();
            }
            return result;
        }
    }
}
