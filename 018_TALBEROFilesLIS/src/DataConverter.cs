/*
 * Converts between the raw bytes of the format's fields and .NET values, choosing a layout by
 * presentation code. Readers such as ToString, ToInt and ToFloat go through GetValue, which sends
 * the code to one decoder and returns a boxed value that Convert then turns into the requested
 * type. ToBytes(float, code) goes the other way. The float layouts share ComputeMantissa and
 * MantissaToBitArray, which use ReverseBits so that bit index 0 is the most significant bit of the
 * first byte. Text goes through the shared Cp866 field, set once in the static constructor.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using TALBERO.Base.Algorithms;

namespace TALBERO.Files.LIS
{
    internal static class DataConverter
    {
        /// <summary>
        /// Code page 866 of the format's text; on .NET 10 it comes from the code pages provider,
        /// registered here, where this code first needs it.
        /// </summary>
        internal static readonly Encoding Cp866;

        /// <summary>
        /// The provider must be registered before GetEncoding(866). On runtimes without built-in
        /// legacy code pages, that call otherwise throws NotSupportedException.
        /// </summary>
        static DataConverter()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Cp866 = Encoding.GetEncoding(866);
        }

        internal static string ToString(byte code, byte[] data)
        {
            // Formats with CurrentCulture, so a float's decimal separator follows the user's
            // settings. Trim strips the padding of fixed-width text fields.
            object value = GetValue(code, data);
            return Convert.ToString(value, CultureInfo.CurrentCulture).Trim();
        }

        internal static byte ToByte(byte code, byte[] data)
        {
            // Unlike the other typed readers, this one turns any Convert failure into
            // DataConverterException. Examples are an Int8 of -1, which overflows a byte, and text
            // that is not a number.
            object value = GetValue(code, data);
            try
            {
                return Convert.ToByte(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                throw new DataConverterException();
            }
        }

        internal static float ToFloat(byte code, byte[] data)
        {
            // An OverflowException or FormatException from Convert passes through unchanged here.
            // Only a bad code or a bad length raises DataConverterException.
            object value = GetValue(code, data);
            return Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }

        internal static bool ToBoolean(byte code, byte[] data)
        {
            object value = GetValue(code, data);
            return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Accepts the same ten codes that DataSize sizes and GetValue decodes, so all three
        /// switches must change together.
        /// </summary>
        internal static bool IsCodeCorrect(PresentationCode sizeCodeType)
        {
            switch (sizeCodeType)
            {
                case PresentationCode.Int8:
                case PresentationCode.Int16:
                case PresentationCode.Int32:

                case PresentationCode.Float16:
                case PresentationCode.Float32LowResolution:
                case PresentationCode.Float32HighResolution:

                case PresentationCode.FixedPoint32:

                case PresentationCode.Byte:
                case PresentationCode.Char:
                case PresentationCode.Mask:
                    return true;
                default:
                    return false;
            }
        }

        internal static byte DataSize(PresentationCode sizeCodeType)
        {
            // Gives the exact byte count of one value. Each decoder rejects data of any other
            // length.
            switch (sizeCodeType)
            {
                case PresentationCode.Float16:
                    return 2;

                case PresentationCode.Float32LowResolution:
                case PresentationCode.Float32HighResolution:
                case PresentationCode.FixedPoint32:
                case PresentationCode.Int32:
                    return 4;

                case PresentationCode.Mask:
                case PresentationCode.Byte:
                case PresentationCode.Char:
                case PresentationCode.Int8:
                    return 1;

                case PresentationCode.Int16:
                    return 2;

                default:
                    throw new DataConverterException();
            }
        }

        internal static int ToInt(byte code, byte[] data)
        {
            object value = GetValue(code, data);
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads big-endian: the bytes {0x01, 0x02} give 0x0102 = 258. Any length other than two
        /// throws, which is also what happens when a read came up short.
        /// </summary>
        internal static ushort GetUInt16(byte[] data)
        {
            if (data.Length != sizeof(UInt16))
            {
                throw new DataConverterException();
            }

            ushort result = (ushort)((data[0] << 8) | (data[1]));
            return result;
        }

        internal static byte[] ToBytes(ushort value)
        {
            // BitConverter produces the machine's byte order. SelfInverse is applied to the array
            // in place before it is returned, for PHRHeader.Write and the fixed-point and
            // low-resolution encoders.
            byte[] result = BitConverter.GetBytes(value);
            result.SelfInverse();
            return result;
        }

        internal static byte[] ToBytes(short value)
        {
            byte[] result = BitConverter.GetBytes(value);
            result.SelfInverse();
            return result;
        }

        internal static byte[] ToBytes(int value)
        {
            byte[] result = BitConverter.GetBytes(value);
            result.SelfInverse();
            return result;
        }

        internal static string ToString(byte[] data)
        {
            // Always decodes as code page 866 text, whatever the field's code.
            return GetString(data);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Text.Encoding.Convert(System.Text.Encoding,System.Text.Encoding,System.Byte[])")]
        internal static byte[] ToBytes(string value)
        {
            // Code page 866 is single-byte, so each character becomes one byte. Characters it
            // lacks are handled by the encoding's replacement fallback.
            Encoding encoding = Cp866;
            Encoding unicode = Encoding.Unicode;

            byte[] unicodeBytes = unicode.GetBytes(value);
            return Encoding.Convert(unicode, encoding, unicodeBytes);
        }

        /// <summary>
        /// Int32 and Int16 go through Convert, which rounds to nearest with ties to even (2.5 gives
        /// 2) and throws OverflowException out of range. Char writes invariant-culture text of
        /// varying length. Byte, Mask, Int8 and unknown codes throw DataConverterException.
        /// </summary>
        internal static byte[] ToBytes(float value, PresentationCode code)
        {
            switch (code)
            {
                case PresentationCode.Float16:
                    return ToFloat16Bytes(value);

                case PresentationCode.Float32LowResolution:
                    return ToFloat32LowResolutionBytes(value);

                case PresentationCode.Float32HighResolution:
                    return ToFloat32HighResolutionBytes(value);

                case PresentationCode.FixedPoint32:
                    return ToFixedPoint32Bytes(value);

                case PresentationCode.Int32:
                    return ToBytes(Convert.ToInt32(value));

                case PresentationCode.Int16:
                    return ToBytes(Convert.ToInt16(value));

                case PresentationCode.Char:
                    return ToBytes(value.ToString(CultureInfo.InvariantCulture));

                default:
                    throw new DataConverterException();
            }
        }

        private static object GetValue(byte code, byte[] data)
        {
            // The cast does not check the byte. Codes outside the enum's cases reach the default
            // branch and throw.
            PresentationCode sizeCodeType = (PresentationCode)code;

            switch (sizeCodeType)
            {
                case PresentationCode.Float16:
                    return GetFloat16(data);

                case PresentationCode.Float32LowResolution:
                    return GetFloat32LowResolution(data);

                case PresentationCode.Float32HighResolution:
                    return GetFloat32HighResolution(data);

                case PresentationCode.FixedPoint32:
                    return GetFixedPoint32(data);

                case PresentationCode.Int8:
                    return GetInt8(data);

                case PresentationCode.Int32:
                    return GetInt32(data);

                case PresentationCode.Int16:
                    return GetInt16(data);

                case PresentationCode.Char:
                    return GetString(data);

                case PresentationCode.Byte:
                case PresentationCode.Mask:
                    return GetByte(data);

                default:
                    throw new DataConverterException();
            }
        }

        private static byte GetByte(byte[] data)
        {
            if (data.Length != 1)
            {
                throw new DataConverterException();
            }

            return data[0];
        }

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Text.Encoding.Convert(System.Text.Encoding,System.Text.Encoding,System.Byte[])")]
        private static string GetString(byte[] data)
        {
            // An all-zero field, or an empty array, reads as an empty string rather than as NUL
            // characters.
            bool allZero = true;
            for (int i = 0; i < data.Length; ++i)
            {
                if (data[i] != 0)
                {
                    allZero = false;
                    break;
                }
            }

            if (allZero)
            {
                return string.Empty;
            }

            Encoding encoding = Cp866;
            Encoding unicode = Encoding.Unicode;

            byte[] unicodeBytes = Encoding.Convert(encoding, unicode, data);
            char[] chars = unicode.GetChars(unicodeBytes);
            return new string(chars);
        }

        private static sbyte GetInt8(byte[] data)
        {
            if (data.Length != DataSize(PresentationCode.Int8))
            {
                throw new DataConverterException();
            }

            // Unchecked reinterprets the byte as two's complement: 0xFF gives -1.
            return unchecked((sbyte)data[0]);
        }

        private static short GetInt16(byte[] data)
        {
            if (data.Length != 2)
            {
                throw new DataConverterException();
            }

            // Big-endian with two's complement: {0xFF, 0xFE} gives 0xFFFE, which unchecked turns
            // into -2.
            short result = unchecked((short)((data[0] << 8) | (data[1])));
            return result;
        }

        /// <summary>
        /// Layout: bit 0 is the sign, bits 1 to 11 are the mantissa, and the low nibble of the
        /// second byte is an exponent from 0 to 15. For {0x60, 0x02}, the mantissa bits 1 and 2
        /// give 0.75 and the exponent is 2, so the value is 3.
        /// </summary>
        private static float GetFloat16(byte[] data)
        {
            if (data.Length != 2)
            {
                throw new DataConverterException();
            }

            double mantissa = ComputeMantissa(data, 1, 12);
            byte exponent = (byte)(data[1] & 0x0F);

            bool ofsEq1 = (data[0] & 0x80) != 0;
            if (ofsEq1)
            {
                // A negative value stores 1 − |mantissa|, so subtracting 1 here gives back the
                // negative mantissa.
                return (float)((mantissa - 1) * Math.Pow(2, exponent));
            }
            else
            {
                return (float)(mantissa * Math.Pow(2, exponent));
            }
        }

        /// <summary>
        /// Values with |v| ≤ 1 keep exponent 0. Above 15 the result saturates to fixed patterns by
        /// sign. Tracing 3 gives {0x60, 0x02}, the inverse of GetFloat16's example.
        /// </summary>
        private static byte[] ToFloat16Bytes(float value)
        {
            byte[] result = new byte[DataSize(PresentationCode.Float16)];

            byte[] maxValue = new byte[] { 0x7f, 0xff };
            byte[] minValue = new byte[] { 0x80, 0x0f };

            byte exponent = 0;

            float absValue = Math.Abs(value);
            if (absValue > 1)
            {
                // The +1 keeps the mantissa below 1. For 3, log2 is 1.58, so degree is 2.58, the
                // byte cast truncates it to exponent 2, and the mantissa is 3 / 4 = 0.75.
                double degree = Math.Log(absValue, 2) + 1;
                if (degree > 15)
                {
                    if (value > 0)
                    {
                        return maxValue;
                    }

                    return minValue;
                }

                exponent = (byte)degree;
            }

            double mantissa = absValue / Math.Pow(2, exponent);
            if (value < 0)
            {
                // For -3 this stores 1 − 0.75 = 0.25 with the sign bit set. The decoder gives
                // (0.25 − 1) · 4 = -3.
                mantissa = 1 - Math.Abs(mantissa);
            }

            BitArray mantissaBits = MantissaToBitArray(mantissa, 1, 11);
            mantissaBits.CopyTo(result, 0);

            if (value < 0)
            {
                result[0] |= 0x80;
            }

            // The mantissa bits stop at bit 11, so the low nibble is still free. Degree ≤ 15 keeps
            // the exponent within it.
            result[1] |= exponent;

            return result;
        }

        private static int GetInt32(byte[] data)
        {
            if (data.Length != 4)
            {
                throw new DataConverterException();
            }

            // Shifting byte 0 into the top bits sets the sign directly, so no unchecked cast is
            // needed.
            int result = (data[0] << 24) | (data[1] << 16) | (data[2] << 8) | (data[3]);
            return result;
        }

        /// <summary>
        /// Layout: a signed big-endian 16-bit integer part, then a 16-bit fraction whose first bit
        /// weighs 1/2. For {0xFF, 0xFE, 0xC0, 0x00}, the value is -2 + 0.75 = -1.25.
        /// </summary>
        private static float GetFixedPoint32(byte[] data)
        {
            if (data.Length != DataSize(PresentationCode.FixedPoint32))
            {
                throw new DataConverterException();
            }

            byte[] intData = new byte[2];
            Array.Copy(data, intData, intData.Length);
            short value = GetInt16(intData);

            byte[] mantissaData = new byte[2];
            Array.Copy(data, 2, mantissaData, 0, mantissaData.Length);

            double mantissa = ComputeMantissa(mantissaData, 0, 16);

            return (float)(value + mantissa);
        }

        private static byte[] ToFixedPoint32Bytes(float value)
        {
            byte[] maxValue = new byte[] { 0x7f, 0xff, 0xff, 0xff };
            byte[] minValue = new byte[] { 0x80, 0x00, 0x00, 0x00 };

            // The value saturates at the ends of the 16-bit integer range. Anything from 32768 up,
            // or at or below -32768, returns a fixed pattern.
            if (value >= Int16.MaxValue + 1)
            {
                return maxValue;
            }

            if (value <= Int16.MinValue)
            {
                return minValue;                
            }

            short intValue = (short)(value);
            
            // The cast truncates toward zero, so negative non-integers step down once to reach the
            // floor. For -1.25, the cast gives -1, this step gives -2, and the fraction is 0.75,
            // kept within [0, 1).
            if (value < intValue)
            {
                intValue--;
            }

            byte[] result = new byte[DataSize(PresentationCode.FixedPoint32)];

            ToBytes(intValue).CopyTo(result, 0);

            double mantissaValue = (double)value - intValue;

            BitArray mantissaBits = MantissaToBitArray(mantissaValue, 0, 16);
            mantissaBits.CopyTo(result, 2);

            return result;
        }

        /// <summary>
        /// Layout: a sign bit, then an 8-bit exponent made of the low 7 bits of byte 0 and the top
        /// bit of byte 1, then 23 mantissa bits. Positive values decode as m · 2^(e−128), negative
        /// ones as (m − 1) · 2^(127−e).
        /// </summary>
        private static float GetFloat32HighResolution(byte[] data)
        {
            if (data.Length != DataSize(PresentationCode.Float32HighResolution))
            {
                throw new DataConverterException();
            }

            byte[] mantissaData = new byte[3];
            Array.Copy(data, 1, mantissaData, 0, mantissaData.Length);

            double mantissa = ComputeMantissa(mantissaData, 1, 24);
            // Casting to byte drops the sign bit that the shift moved into bit 8.
            byte exponent = (byte)((data[0] << 1) | ((data[1] >> 7) & 1));

            bool ofsEq1 = (data[0] & 0x80) != 0;
            if (ofsEq1)
            {
                return (float)((mantissa - 1) * Math.Pow(2, 127 - exponent));
            }
            else
            {
                return (float)(mantissa * Math.Pow(2, exponent - 128));
            }
        }

        /// <summary>
        /// For 3, degree is 2.58, so the exponent is 2 and the mantissa 0.75. The biased exponent
        /// 130 shifts right to give 0x41, and the mantissa gives byte 1 = 0x60, which decodes back
        /// to 0.75 · 2^(130−128) = 3.
        /// </summary>
        private static byte[] ToFloat32HighResolutionBytes(float value)
        {
            byte[] maxValue = new byte[] { 0x7f, 0xff, 0xff, 0xff };
            byte[] minValue = new byte[] { 0x80, 0x00, 0x00, 0x01 };
            byte[] zero = new byte[] { 0x00, 0x00, 0x00, 0x00 };

            float absValue = Math.Abs(value);
            if (absValue == 0)
            {
                return zero;
            }

            // Values below 1 skip the +1. For 0.3, log2 is -1.74, which truncates to -1, so the
            // mantissa is 0.3 / 0.5 = 0.6.
            double degree = Math.Log(absValue, 2);
            if (absValue >= 1)
            {
                degree++;
            }

            if (degree > 0x7f)
            {
                if (value > 0)
                {
                    return maxValue;
                }

                return minValue;
            }

            if (degree < -0x80)
            {
                return zero;
            }

            sbyte exponent = (sbyte)degree;

            double mantissa = absValue / Math.Pow(2, exponent);
            if (value < 0)
            {
                mantissa = 1 - Math.Abs(mantissa);
            }

            byte[] result = new byte[DataSize(PresentationCode.Float32HighResolution)];

            if (value > 0)
            {
                // This adds 128, mapping the sbyte range -128..127 onto 0..255. Negative values
                // use 127 − exponent to match the decoder.
                result[0] = (byte)(exponent - -128);
            }
            else
            {
                result[0] = (byte)(127 - exponent);
            }

            // The biased exponent's low bit moves into the top bit of byte 1. MantissaToBitArray
            // leaves that bit clear because its bits start at index 1.
            bool isLowBitSet = (result[0] & 0x01) != 0;
            result[0] = (byte)(result[0] >> 1);

            if (value < 0)
            {
                result[0] = (byte)(result[0] | 0x80);
            }

            BitArray mantissaBits = MantissaToBitArray(mantissa, 1, 23);

            mantissaBits.CopyTo(result, 1);
            if (isLowBitSet)
            {
                result[1] |= 0x80;
            }

            return result;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "TALBERO.Base.Utils.CSharpVBMixHelper.WriteVBError(System.String)")]
        private static double ComputeMantissa(byte[] mantissaData, int start, uint count)
        {
            // Rejects an end index beyond the number of bits in the data.
            if ((start >= mantissaData.Length) || (count > mantissaData.Length * 8))
            {
                throw new DataConverterException();
            }

            BitArray mantissaBits = new BitArray(mantissaData);
            ReverseBits(mantissaBits);

            // Count is an exclusive end bit index, not a length. Each set bit from start adds
            // 2^-1, 2^-2 and so on, so bits 1 and 2 with start 1 give 0.75.
            double value = 0;
            int offset = -1;
            for (int i = start; i < count; ++i)
            {
                if (mantissaBits[i])
                {
                    value += Math.Pow(2, offset);
                }

                --offset;
            }

            return value;
        }

        /// <summary>
        /// A BitArray built from bytes puts each byte's least significant bit at the lowest index.
        /// Mirroring each group of eight makes the index order most-significant-first, and a second
        /// call restores the original order.
        /// </summary>
        private static void ReverseBits(BitArray bits)
        {
            BitArray input = new BitArray(bits);
            for (int i = 0; i < bits.Count / 8; ++i)
            {
                for (int j = 0; j < 8; ++j)
                {
                    bits[i * 8 + j] = input[(i + 1) * 8 - j - 1];
                }
            }
        }

        /// <summary>
        /// Layout: a signed big-endian 16-bit exponent in bytes 0 and 1, the sign in the top bit of
        /// byte 2, and 15 mantissa bits after it. Decoding follows GetFloat16 with the wider
        /// exponent.
        /// </summary>
        private static float GetFloat32LowResolution(byte[] data)
        {
            if (data.Length != 4)
            {
                throw new DataConverterException();
            }

            byte[] intPart = new byte[2];
            Array.Copy(data, intPart, intPart.Length);
            short exponent = GetInt16(intPart);

            byte[] mantissaData = new byte[2];
            Array.Copy(data, 2, mantissaData, 0, mantissaData.Length);

            double mantissa = ComputeMantissa(mantissaData, 1, 16);

            bool ofsEq1 = (data[2] & 0x80) != 0;
            if (ofsEq1)
            {
                return (float)((mantissa - 1) * Math.Pow(2, exponent));
            }
            else
            {
                return (float)(mantissa * Math.Pow(2, exponent));
            }
        }

        /// <summary>
        /// This has the same degree and negative-mantissa rules as the high-resolution encoder, but
        /// the exponent is stored whole as a 16-bit integer. Values out of range give saturation
        /// patterns, and tiny values give all zeros.
        /// </summary>
        private static byte[] ToFloat32LowResolutionBytes(float value)
        {
            byte[] maxValue = new byte[] { 0x7f, 0xff, 0x7f, 0xff };
            byte[] minValue = new byte[] { 0x7f, 0xff, 0x80, 0x00 };

            float absValue = Math.Abs(value);
            if (absValue == 0)
            {
                return new byte[] { 0x00, 0x00, 0x00, 0x00 };
            }

            double degree = Math.Log(absValue, 2);
            if (absValue >= 1)
            {
                degree++;
            }

            if (degree > 0x7fff)
            {
                if (value > 0)
                {
                    return maxValue;
                }

                return minValue;
            }

            if (degree < -0x8000)
            {
                return new byte[] { 0, 0, 0, 0 };
            }

            short exponent = (short)degree;

            double mantissa = absValue / Math.Pow(2, exponent);

            if (value < 0)
            {
                mantissa = 1 - Math.Abs(mantissa);
            }

            BitArray mantissaBits = MantissaToBitArray(mantissa, 1, 15);

            byte[] result = new byte[DataSize(PresentationCode.Float32LowResolution)];
            ToBytes(exponent).CopyTo(result, 0);
            mantissaBits.CopyTo(result, 2);

            if (value < 0)
            {
                result[2] |= 0x80;
            }

            return result;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "TALBERO.Base.Utils.CSharpVBMixHelper.WriteVBError(System.String)")]
        private static BitArray MantissaToBitArray(double mantissa, int startIndex, int mantissaSize)
        {
            // The byte count rounds up, so 11 bits need 2 bytes and 23 bits need 3.
            int byteCount = mantissaSize / 8;
            if ((mantissaSize % 8) != 0)
            {
                byteCount++;
            }

            BitArray result = new BitArray(new byte[byteCount]);
            result.SetAll(false);

            int offset = -1;
            // This is a greedy binary expansion that truncates any remainder below the last
            // weight. For 0.75, the bits of weight 1/2 and 1/4 are set and nothing is left.
            for (int i = startIndex; i < mantissaSize + startIndex; ++i)
            {
                double tempValue = Math.Pow(2, offset);

                if (mantissa >= tempValue)
                {
                    result[i] = true;
                    mantissa -= tempValue;
                }

                --offset;
            }

            // Reversing here means BitArray.CopyTo packs the bits as big-endian bytes, ready to be
            // copied into the result.
            ReverseBits(result);

            return result;
        }

    }
}
