/*
 * Decodes DLIS representation codes from an in-memory byte array through one cursor, position,
 * that each read method advances by the bytes it consumes. Integers and IEEE and IBM floats are
 * read big-endian, and VSINGL with swapped byte pairs. Fixed-width readers check the remaining
 * length first and, when short, return 0, an empty string or a NaN flag without moving the cursor,
 * while readers built on NextByte get 0 for each missing byte. VALUE repeats a single-element
 * reader count times through readValue. COMPONENT uses a descriptor byte's role and flags to
 * decide which fields follow, borrowing count, code and value from a template attribute when they
 * are absent.
 */
using System;
using System.Collections;
using System.Text;
namespace TALBERO.Files.DLIS.Core.Input
{
    /// <summary>
    /// Body returns the very array passed to the constructor, so changes made through either
    /// reference are visible to both.
    /// </summary>
    internal class ReadFromBytes
    {
        /// <summary>
        /// Index of the next unread byte; the setter accepts any value, and a value at or past
        /// length makes isEnd true.
        /// </summary>
        private int position;
        public int Position { get { return position; } set { position = value; } }

        /// <summary>
        /// Set once from the input array; stays 0 when the constructor receives null.
        /// </summary>
        private int length;
        private byte[] body;
        public byte[] Body { get { return body; } }
        public bool isEnd { get { return position >= length; } }



        /// <summary>
        /// True when countbytes more bytes fit before length; a count of 0 passes whenever the
        /// cursor is at or before the end.
        /// </summary>
        public bool CanRead(int countbytes)
        {
            bool result = false;
            if (position + countbytes <= length)
            {
                result = true;
            }
            return result;
        }
        public byte NextByte()
        {
            byte result = 0x00;
            // The int sum 0 + byte always fits Convert.ToByte. At the end the cursor stays put and
            // 0 comes back, the same as a real zero byte, so callers that must tell them apart
            // check isEnd first.
            if (!isEnd) { result = Convert.ToByte(result + this.body[position]); position++; return result; }
            return 0x00;
        }
        /// <summary>
        /// Encoding.ASCII turns bytes above 0x7F into '?'. On a short buffer nothing is consumed
        /// and the result is empty, just like a zero-length field.
        /// </summary>
        public string String(int countbytes)
        {
            string result = "";
            if (CanRead(countbytes))
            {
                result = Encoding.ASCII.GetString(body, position, countbytes);
                position = position + countbytes;
            }
            return result;
        }



        /// <summary>
        /// Example: 03 41 42 43 gives Length 3 and Value "ABC" and moves the cursor by 4. Null
        /// comes back only when the cursor is already at the end; if the text is cut short, the
        /// length byte is still consumed and Value is empty.
        /// </summary>
        public IDENT IDENT()
        {
            IDENT result = new IDENT();
            if (!isEnd)
            {
                result.Length = this.NextByte();
                result.Value = this.String(result.Length);
                return result;
            }
            else return null;
        }



        /// <summary>
        /// The first byte's top bits pick the width: 0x means 1 byte (0..127), 10 means 2 bytes (up
        /// to 16383), 11 means 4 bytes (up to 2^30 - 1); marker bits never reach Value. Example:
        /// 0x81 0x2C has top bits 10, low six bits 000001 giving 256, plus 0x2C = 44, so Value 300
        /// and Length 2. Missing trailing bytes read as 0 through NextByte.
        /// </summary>
        public UVARI UVARI()
        {
            UVARI result = new UVARI();
            if (!isEnd)
            {
                Byte[] bytes = new byte[1];
                bytes[0] = NextByte();
                // BitArray numbers a byte's bits from the least significant, so bits[7] is the top
                // bit and bits[6] the one below it.
                BitArray bits = new BitArray(bytes);
                result.Value = 0;
                if (bits[7] == false)
                {
                    result.Length = 1;
                    for (int i = 0; i < 7; i++)
                    {
                        if (bits[i] == true) result.Value = result.Value + Convert.ToInt32(Math.Pow(2, i));
                    }
                }
                else if (bits[6] == false)
                {
                    result.Length = 2;
                    // Only bits 0..5 carry value here; bit 6 belongs to the width marker.
                    for (int i = 8; i < 14; i++)
                    {
                        if (bits[i - 8] == true) result.Value = result.Value + Convert.ToInt32(Math.Pow(2, i));
                    }
                    bytes[0] = NextByte();
                    bits = new BitArray(bytes);
                    for (int i = 0; i < 8; i++)
                    {
                        if (bits[i] == true) result.Value = result.Value + Convert.ToInt32(Math.Pow(2, i));
                    }
                }
                else
                {
                    result.Length = 4;
                    // Bits 0..5 of the first byte become value bits 24..29, then three more bytes
                    // fill 16..23, 8..15 and 0..7 in file order.
                    for (int i = 24; i < 30; i++)
                    {
                        if (bits[i - 24] == true) result.Value = result.Value + Convert.ToInt32(Math.Pow(2, i));
                    }
                    bytes[0] = NextByte();
                    bits = new BitArray(bytes);
                    for (int i = 16; i < 24; i++)
                    {
                        if (bits[i - 16] == true) result.Value = result.Value + Convert.ToInt32(Math.Pow(2, i));
                    }
                    bytes[0] = NextByte();
                    bits = new BitArray(bytes);
                    for (int i = 8; i < 16; i++)
                    {
                        if (bits[i - 8] == true) result.Value = result.Value + Convert.ToInt32(Math.Pow(2, i));
                    }
                    bytes[0] = NextByte();
                    bits = new BitArray(bytes);
                    for (int i = 0; i < 8; i++)
                    {
                        if (bits[i] == true) result.Value = result.Value + Convert.ToInt32(Math.Pow(2, i));
                    }
                }

                return result;
            }
            else return null;
        }


        /// <summary>
        /// A UVARI character count followed by that many ASCII bytes. Needs at least one byte left:
        /// at the end UVARI gives null and reading Length.Value throws NullReferenceException.
        /// </summary>
        public ASCII ASCII()
        {
            ASCII reult = new ASCII();
            reult.Length = this.UVARI();
            reult.Value = this.String(reult.Length.Value);
            return reult;
        }

        /// <summary>
        /// Fixed order: UVARI origin, one copy-number byte, then IDENT text; each part can come
        /// back defaulted or null on its own when the buffer runs out.
        /// </summary>
        public OBNAME OBNAME()
        {
            OBNAME result = new OBNAME();
            result.Origin = this.UVARI();
            result.CopyNumber = this.NextByte();
            result.Text = this.IDENT();
            return result;
        }

        /// <summary>
        /// Moves the cursor past an IDENT and an OBNAME and keeps neither, which is why readValue
        /// stores null for this code.
        /// </summary>
        public void OBJREF()
        {
            this.IDENT();
            this.OBNAME();
        }

        /// <summary>
        /// Skips an IDENT, an OBNAME and another IDENT, in that order, keeping nothing.
        /// </summary>
        public void ATTREF()
        {
            this.IDENT();
            this.OBNAME();
            this.IDENT();
        }

        /// <summary>
        /// Same layout as IDENT but without the end check: at the end it returns Length 0 and an
        /// empty Value instead of null.
        /// </summary>
        public UNITS UNITS()
        {
            UNITS result = new UNITS();
            result.Length = this.NextByte();
            result.Value = this.String(result.Length);
            return result;
        }

        public FSHORT FSHORT()
        {
            FSHORT result = new FSHORT();
            result.Value = FSHORT_value();
            return result;
        }
        /// <summary>
        /// Two-byte float. Bits 4 to 15 are a two's-complement fraction: bit 15 weighs -1 and bits 4
        /// to 14 weigh 2^-11 to 2^-1; bits 0 to 3 are the exponent. The bytes are passed to BitArray in reverse file order, so
        /// bits[8..15] come from the first byte.
        /// </summary>
        public double FSHORT_value()
        {
            // Example: first byte 0x40, second 0x02: only fraction bit 14 is set, giving 0.5, and
            // the exponent bits give 2, so the result is 0.5 · 2^2 = 2.0. With fewer than two
            // bytes left it returns 0 and does not move the cursor.
            if (position + 2 <= length)
            {

                Byte[] bytes = new byte[2];
                bytes[1] = this.body[position];
                bytes[0] = this.body[position + 1];
                position = position + 2;
                BitArray C = new BitArray(bytes);
                // The sign bit weighs -1, so 0x80 0x00 decodes to -1 · 2^0 = -1.0.
                double F = C[15] ? -1.0 : 0.0;
                for (int i = 4; i < 15; i++)
                {
                    if (C[i] == true)
                    {
                        F = F + Math.Pow(2, i - 15);
                    }
                }

                double E = 0.0;
                for (int i = 0; i < 4; i++)
                {
                    if (C[i] == true)
                    {
                        E = E + Math.Pow(2, i);
                    }
                }
                return F * Math.Pow(2, E);

            }
            else return 0;
        }


        /// <summary>
        /// Hand-decodes a big-endian IEEE 754 single into sign S, 8-bit exponent E and 23-bit
        /// fraction F, then applies the IEEE cases below. With fewer than four bytes left it sets
        /// NaN, returns without setting Value and does not move the cursor.
        /// </summary>
        public FSINGL FSINGL()
        {
            FSINGL result = new FSINGL();
            Byte S = 0;
            int E = 0;
            UInt32 F = 0;
            if (position + 4 <= length)
            {
                byte byte0 = this.body[position];
                byte byte1 = this.body[position + 1];
                byte byte2 = this.body[position + 2];
                byte byte3 = this.body[position + 3];
                position = position + 4;
                S = Convert.ToByte((byte0 & 0x80) >> 7);
                // E takes the low 7 bits of the first byte as its high bits and the top bit of the
                // second byte as its lowest bit.
                E = Convert.ToInt32(((byte0 & 0x7F) << 1) + ((byte1 & 0x80) >> 7));
                F = Convert.ToUInt32(((byte1 & 0x7F) << 16) + (byte2 << 8) + byte3);
            }
            else { result.NaN = true; return result; }

            float ieeeSingleFloat = 0;
            double M;
            double s;
            double N = 2;
            double E2 = 127;
            double n = 1;
            double E1 = -126;
            double MaxM = 8388608;
            // M scales the 23-bit fraction into [0, 1) by dividing by 2^23. Example: 0x40 0x49
            // 0x0F 0xDB gives S 0, E 128, F 0x490FDB, M ≈ 0.5707963, and (1 + M) · 2^(128 - 127) ≈
            // 3.1415927.
            M = F / MaxM;
            if (S == 0)
            {
                s = 1;
            }
            else { s = -1; }
            if (0 < E && E < 255)
            {
                ieeeSingleFloat = Convert.ToSingle(s * (n + M) * Math.Pow(N, E - E2));
            }
            else if (E == 0 && F != 0)
            {
                ieeeSingleFloat = Convert.ToSingle(s * M * Math.Pow(N, E1));
            }
            else if (E == 0 && F == 0 && S == 1)
            {
                ieeeSingleFloat = 0.0F;
            }
            else if (E == 0 && F == 0 && S == 0)
            {
                ieeeSingleFloat = 0.0F;
            }
            else if (E == 255 && F != 0)
            {
                result.NaN = true;
            }
            else if (E == 255 && F == 0 && S == 1)
            {
                ieeeSingleFloat = float.NegativeInfinity;
            }
            else if (E == 255 && F == 0 && S == 0)
            {
                ieeeSingleFloat = float.PositiveInfinity;
            }
            result.Value = ieeeSingleFloat;

            return result;
        }
        /// <summary>
        /// Same decoding as FSINGL but returns a double; the float result is widened, so only
        /// single precision is kept. NaN patterns return double.NaN, and fewer than four bytes
        /// return 0 and leave the cursor.
        /// </summary>
        public double FSINGL_value()
        {
            if (position + 4 <= length)
            {
                byte byte0 = this.body[position];
                byte byte1 = this.body[position + 1];
                byte byte2 = this.body[position + 2];
                byte byte3 = this.body[position + 3];
                position = position + 4;
                Byte S = 0;
                int E = 0;
                UInt32 F = 0;
                S = Convert.ToByte((byte0 & 0x80) >> 7);
                E = Convert.ToInt32(((byte0 & 0x7F) << 1) + ((byte1 & 0x80) >> 7));
                F = Convert.ToUInt32(((byte1 & 0x7F) << 16) + (byte2 << 8) + byte3);

                float ieeeSingleFloat = 0;
                double M;
                double s;
                double N = 2;
                double E2 = 127;
                double n = 1;
                double E1 = -126;
                double MaxM = 8388608;
                M = F / MaxM;
                if (S == 0)
                {
                    s = 1;
                }
                else { s = -1; }
                if (0 < E && E < 255)
                {
                    ieeeSingleFloat = Convert.ToSingle(s * (n + M) * Math.Pow(N, E - E2));
                }
                else if (E == 0 && F != 0)
                {
                    ieeeSingleFloat = Convert.ToSingle(s * M * Math.Pow(N, E1));
                }
                else if (E == 0 && F == 0 && S == 1)
                {
                    ieeeSingleFloat = 0.0F;
                }
                else if (E == 0 && F == 0 && S == 0)
                {
                    ieeeSingleFloat = 0.0F;
                }
                else if (E == 255 && F != 0)
                {
                    return double.NaN;
                }
                else if (E == 255 && F == 0 && S == 1)
                {
                    ieeeSingleFloat = float.NegativeInfinity;
                }
                else if (E == 255 && F == 0 && S == 0)
                {
                    ieeeSingleFloat = float.PositiveInfinity;
                }
                return ieeeSingleFloat;
            }
            else return 0;
        }


        /// <summary>
        /// Reads two FSINGL values, 8 bytes when available, and discards them.
        /// </summary>
        public void FSING1()
        {
            FSINGL();
            FSINGL();
        }

        /// <summary>
        /// Reads three FSINGL values, 12 bytes when available, and discards them.
        /// </summary>
        public void FSING2()
        {
            FSINGL();
            FSINGL();
            FSINGL();
        }

        public ISINGL ISINGL()
        {
            ISINGL result = new ISINGL();
            result.Value = ISINGL_value();
            return result;
        }
        /// <summary>
        /// Big-endian IBM single: a sign bit, a 7-bit base-16 exponent biased by 64 and a 24-bit
        /// fraction.
        /// </summary>
        public float ISINGL_value()
        {
            // Example: 0x42 0x64 0x00 0x00 gives S 0, E 66, F 0x640000; F / 2^24 = 0.390625 and
            // 16^(66 - 64) = 256, so the value is 100. Fewer than four bytes return 0 without
            // moving the cursor.
            if (position + 4 <= length)
            {

                Byte[] bytes = new byte[4];
                bytes[0] = this.body[position];
                bytes[1] = this.body[position + 1];
                bytes[2] = this.body[position + 2];
                bytes[3] = this.body[position + 3];
                position = position + 4;
                int S = (bytes[0] & 0x80) >> 7;
                int E = bytes[0] & 0x7F;
                UInt32 F = Convert.ToUInt32((bytes[1] << 16) + (bytes[2] << 8) + bytes[3]);
                double value = F / 16777216.0 * Math.Pow(16, E - 64);
                return Convert.ToSingle(S == 1 ? -value : value);
            }
            else return 0;
        }

        /// <summary>
        /// Takes the four bytes in file order, with each 16-bit pair stored low byte first:
        /// bytes[1] holds the sign and top seven exponent bits, bit 7 of bytes[0] is the exponent's
        /// lowest bit, and the 23-bit fraction is the low seven bits of bytes[0], then bytes[3],
        /// then bytes[2].
        /// </summary>
        internal static void SingleByte2SEF(byte[] bytes, ref Byte S, ref int E, ref uint F)
        {
            S = Convert.ToByte((bytes[1] & 0x80) >> 7);
            E = Convert.ToInt32(((bytes[1] & 0x7F) << 1) + ((bytes[0] & 0x80) >> 7));
            F = Convert.ToUInt32(((bytes[0] & 0x7F) << 16) + (bytes[3] << 8) + bytes[2]);
        }
        /// <summary>
        /// Computes s · (0.5 + F / 2^24) · 2^(E - 128): the hidden bit weighs 0.5 and the bias is
        /// 128. E 0 with S 0 is zero; E 0 with S 1 returns -1 without writing IeeeSingleFloat,
        /// which callers treat as NaN; otherwise it returns 0. Example: file bytes 0x80 0x40 0x00
        /// 0x00 split into S 0, E 129, F 0, so the value is 0.5 · 2 = 1.0.
        /// </summary>
        internal static int SingleSEF2Float(byte S, int E, uint F, ref float IeeeSingleFloat)
        {
            float ieeeSingleFloat = 0;
            double M;
            double s;
            double N = 2;
            double E2 = 128;
            double n = 0.5;
            double MaxM = 16777216;
            M = F / MaxM;
            if (S == 0)
            {
                s = 1;
            }
            else { s = -1; }
            if (E == 0 && S == 0) { ieeeSingleFloat = 0.0F; }
            else if (0 < E)
            {
                ieeeSingleFloat = Convert.ToSingle(s * (n + M) * Math.Pow(N, E - E2));
            }
            else if (E == 0 && S == 1)
            {
                return -1;
            }
            else
            {
                IeeeSingleFloat = ieeeSingleFloat;
                return 0;
            }
            IeeeSingleFloat = ieeeSingleFloat;
            return 0;
        }


        public VSINGL VSINGL()
        {
            VSINGL result = new VSINGL();
            Byte[] bytes = new byte[4];
            if (position + 4 <= length)
            {
                bytes[0] = this.body[position];
                bytes[1] = this.body[position + 1];
                bytes[2] = this.body[position + 2];
                bytes[3] = this.body[position + 3];
                position = position + 4;
            }
            else
            {
                result.NaN = true;
                return result;
            }
            Byte S = 0;
            int E = 0;
            UInt32 F = 0;
            SingleByte2SEF(bytes, ref S, ref E, ref F);
            // Seeded with the current Value so that on the -1 path, where SingleSEF2Float leaves
            // it unwritten, Value is reassigned unchanged.
            float ieeeSingleFloat = result.Value;
            if (SingleSEF2Float(S, E, F, ref ieeeSingleFloat) == -1) { result.NaN = true; }
            result.Value = ieeeSingleFloat;
            return result;
        }

        /// <summary>
        /// Same decoding as VSINGL, returning 0 on a short buffer and NaN when E is 0 and S is 1.
        /// </summary>
        public double VSINGL_value()
        {
            Byte[] bytes = new byte[4];
            if (position + 4 <= length)
            {
                bytes[0] = this.body[position];
                bytes[1] = this.body[position + 1];
                bytes[2] = this.body[position + 2];
                bytes[3] = this.body[position + 3];
                position = position + 4;
            }
            else
            {
                return 0;
            }
            Byte S = 0;
            int E = 0;
            UInt32 F = 0;
            SingleByte2SEF(bytes, ref S, ref E, ref F);
            float ieeeSingleFloat = 0;
            if (SingleSEF2Float(S, E, F, ref ieeeSingleFloat) == -1) { return Double.NaN; }
            return ieeeSingleFloat;
        }



        /// <summary>
        /// NAN mirrors a NaN from FDOUBL_value, which covers both IEEE NaN bit patterns and the
        /// 0xFF 0xEE prefix checked there.
        /// </summary>
        public FDOUBL FDOUBL()
        {
            FDOUBL result = new FDOUBL();
            result.Value = FDOUBL_value();
            if (Double.IsNaN(result.Value)) { result.NAN = true; }
            return result;
        }
        public double FDOUBL_value()
        {
            // The eight file bytes are stored in reverse, high byte last, which is the order
            // BitConverter reads on a little-endian machine. Fewer than eight bytes return 0 and
            // leave the cursor.
            if (position + 8 <= length)
            {
                Byte[] bytes = new byte[8];
                bytes[7] = this.body[position];
                bytes[6] = this.body[position + 1];
                bytes[5] = this.body[position + 2];
                bytes[4] = this.body[position + 3];
                bytes[3] = this.body[position + 4];
                bytes[2] = this.body[position + 5];
                bytes[1] = this.body[position + 6];
                bytes[0] = this.body[position + 7];
                position = position + 8;
                // A value whose first two file bytes are 0xFF 0xEE is returned as NaN without
                // conversion.
                if (bytes[7] == 0xFF && bytes[6] == 0xEE) { return Double.NaN; }
                return BitConverter.ToDouble(bytes, 0);
            }
            else return 0;
        }


        /// <summary>
        /// Reads two FDOUBL values, 16 bytes when available, and discards them.
        /// </summary>
        public void FDOUB1()
        {
            FDOUBL();
            FDOUBL();
        }

        /// <summary>
        /// Reads three FDOUBL values, 24 bytes when available, and discards them.
        /// </summary>
        public void FDOUB2()
        {
            FDOUBL();
            FDOUBL();
            FDOUBL();
        }


        /// <summary>
        /// Consumes two FSINGL values and keeps neither.
        /// </summary>
        public void CSINGL()
        {
            FSINGL();
            FSINGL();
        }

        /// <summary>
        /// Consumes two FDOUBL values and keeps neither.
        /// </summary>
        public void CDOUBL()
        {
            FDOUBL();
            FDOUBL();
        }

        /// <summary>
        /// The unchecked cast reinterprets the byte as two's complement: 0xFF becomes -1 and 0x80
        /// becomes -128. At the end NextByte yields 0.
        /// </summary>
        public SSHORT SSHORT()
        {
            SSHORT result = new SSHORT();
            Byte value = NextByte();
            result.Value = unchecked((SByte)value);
            return result;
        }

        public SByte SSHORT_value()
        {
            Byte value = NextByte();
            return unchecked((SByte)value);
        }

        public SNORM SNORM()
        {
            SNORM result = new SNORM();
            result.Value = SNORM_value();
            return result;

        }

        /// <summary>
        /// Big-endian 16-bit signed: 0xFF 0xFE sums to 65534, and the unchecked cast gives -2.
        /// Fewer than two bytes return 0 without moving the cursor.
        /// </summary>
        public short SNORM_value()
        {
            if (position + 2 <= length)
            {
                Byte byte0 = this.body[position];
                Byte byte1 = this.body[position + 1];
                position = position + 2;
                return unchecked((short)((byte0 << 8) + byte1));
            }
            else return 0;
        }

        public SLONG SLONG()
        {
            SLONG result = new SLONG();
            result.Value = SLONG_value();
            return result;
        }

        /// <summary>
        /// Big-endian 32-bit signed: 0xFF 0xFF 0xFF 0xFF sums to -1 because byte0 &lt;&lt; 24
        /// already wraps into the sign bit. Fewer than four bytes return 0.
        /// </summary>
        public int SLONG_value()
        {
            if (position + 4 <= length)
            {
                Byte byte0 = this.body[position];
                Byte byte1 = this.body[position + 1];
                Byte byte2 = this.body[position + 2];
                Byte byte3 = this.body[position + 3];
                position = position + 4;
                return unchecked((byte0 << 24) + (byte1 << 16) + (byte2 << 8) + byte3);
            }
            else return 0;
        }

        public USHORT USHORT()
        {
            USHORT result = new USHORT();
            result.Value = NextByte();
            return result;
        }


        public Byte USHORT_value()
        {
            return NextByte();
        }

        public UNORM UNORM()
        {
            UNORM result = new UNORM();
            result.Value = UNORM_value();
            return result;
        }

        /// <summary>
        /// Big-endian 16-bit unsigned: 0x01 0x00 gives 256.
        /// </summary>
        public UInt16 UNORM_value()
        {
            if (position + 2 <= length)
            {
                Byte byte0 = this.body[position];
                Byte byte1 = this.body[position + 1];
                position = position + 2;
                return unchecked((UInt16)((byte0 << 8) + byte1));
            }
            else return 0;
        }

        public ULONG ULONG()
        {
            ULONG result = new ULONG();
            result.Value = ULONG_value();
            return result;
        }

        /// <summary>
        /// The int sum can go negative, and the unchecked cast restores the unsigned value: 0xFF
        /// 0xFF 0xFF 0xFF is -1 as int and 4294967295 after the cast.
        /// </summary>
        public UInt32 ULONG_value()
        {
            if (position + 4 <= length)
            {
                Byte byte0 = this.body[position];
                Byte byte1 = this.body[position + 1];
                Byte byte2 = this.body[position + 2];
                Byte byte3 = this.body[position + 3];
                position = position + 4;
                return unchecked((UInt32)((byte0 << 24) + (byte1 << 16) + (byte2 << 8) + byte3));
            }
            else return 0;
        }

        /// <summary>
        /// Only a byte equal to 1 reads as true; 0, any value above 1 and the end of input all read
        /// as false.
        /// </summary>
        public STATUS STATUS()
        {
            STATUS result = new STATUS();
            Byte value = this.USHORT().Value;
            result.Value = value == 1;
            return result;
        }


        /// <summary>
        /// Eight bytes: year as an offset from 1900, a byte packing time zone and month, then day,
        /// hour, minute and second bytes, and a big-endian UNORM for milliseconds.
        /// </summary>
        public DTIME DTIME()
        {
            DTIME result = new DTIME();
            Byte year = NextByte();
            result.Year = 1900 + year;
            // Bit 5 gives TimeZone 2 and wins over bit 4, which gives 1; bits 0..3 hold the month
            // and bits 6..7 are not read. Example: 0x14 has bit 4 set and low bits 0100, so
            // TimeZone 1 and Month 4.
            BitArray Time_Zone = new BitArray(new Byte[] { NextByte() });
            if (Time_Zone[5]) { result.TimeZone = 2; }
            else if (Time_Zone[4]) { result.TimeZone = 1; }
            else { result.TimeZone = 0; }
            Byte month = 0;
            for (int i = 0; i < 4; i++)
            {
                if (Time_Zone[i]) { month += Convert.ToByte(Math.Pow(2, i)); }
            }
            result.Month = month;
            result.Day = NextByte();
            result.Hour = NextByte();
            result.Minute = NextByte();
            result.Second = NextByte();
            result.Millisecond = this.UNORM().Value;
            return result;

        }

        /// <summary>
        /// Adds exactly one entry per call for each listed code; composite codes are consumed and
        /// stored as null, so entries still match the elements read. A code not listed adds nothing
        /// and consumes nothing.
        /// </summary>
        private void readValue(ref VALUE ret, Dlistype representation_Code)
        {
            if (representation_Code == Dlistype.FSHORT) { ret.Values.Add(this.FSHORT()); }
            else if (representation_Code == Dlistype.FSINGL) { ret.Values.Add(this.FSINGL()); }
            else if (representation_Code == Dlistype.FSING1) { this.FSING1(); ret.Values.Add(null); }
            else if (representation_Code == Dlistype.FSING2) { this.FSING2(); ret.Values.Add(null); }
            else if (representation_Code == Dlistype.ISINGL) { ret.Values.Add(this.ISINGL()); }
            else if (representation_Code == Dlistype.VSINGL) { ret.Values.Add(this.VSINGL()); }
            else if (representation_Code == Dlistype.FDOUBL) { ret.Values.Add(this.FDOUBL()); }
            else if (representation_Code == Dlistype.FDOUB1) { this.FDOUB1(); ret.Values.Add(null); }
            else if (representation_Code == Dlistype.FDOUB2) { this.FDOUB2(); ret.Values.Add(null); }
            else if (representation_Code == Dlistype.CSINGL) { this.CSINGL(); ret.Values.Add(null); }
            else if (representation_Code == Dlistype.CDOUBL) { this.CDOUBL(); ret.Values.Add(null); }
            else if (representation_Code == Dlistype.SSHORT) { ret.Values.Add(this.SSHORT()); }
            else if (representation_Code == Dlistype.SNORM) { ret.Values.Add(this.SNORM()); }
            else if (representation_Code == Dlistype.SLONG) { ret.Values.Add(this.SLONG()); }
            else if (representation_Code == Dlistype.USHORT) { ret.Values.Add(this.USHORT()); }
            else if (representation_Code == Dlistype.UNORM) { ret.Values.Add(this.UNORM()); }
            else if (representation_Code == Dlistype.ULONG) { ret.Values.Add(this.ULONG()); }
            else if (representation_Code == Dlistype.DTIME) { ret.Values.Add(this.DTIME()); }
            else if (representation_Code == Dlistype.STATUS) { ret.Values.Add(this.STATUS()); }
            else if (representation_Code == Dlistype.ASCII) { ret.Values.Add(this.ASCII()); }
            else if (representation_Code == Dlistype.IDENT) { ret.Values.Add(this.IDENT()); }
            else if (representation_Code == Dlistype.OBNAME) { ret.Values.Add(this.OBNAME()); }
            else if (representation_Code == Dlistype.UVARI) { ret.Values.Add(this.UVARI()); }
            else if (representation_Code == Dlistype.OBJREF) { this.OBJREF(); ret.Values.Add(null); }
            else if (representation_Code == Dlistype.ATTREF) { this.ATTREF(); ret.Values.Add(null); }
            else if (representation_Code == Dlistype.UNITS) { ret.Values.Add(this.UNITS()); }
        }

        /// <summary>
        /// Stops at end of input, so Values can hold fewer than count entries; a count of 0 or less
        /// gives an empty list.
        /// </summary>
        public VALUE VALUE(Dlistype representation_Code, int count, string units)
        {
            VALUE result = new VALUE();
            result.Representation_Code = representation_Code;
            result.Units = units;
            for (int i = 0; i < count && !isEnd; i++)
            {
                readValue(ref result, representation_Code);
            }
            return result;
        }


        /// <summary>
        /// Reads one byte; COMPONENT then branches on the Descriptor's role and its T, N, L, C, R,
        /// U and V flags.
        /// </summary>
        public Descriptor Descriptor()
        {
            Byte value = NextByte();
            Descriptor reult = new Descriptor(value);
            return reult;
        }


        /// <summary>
        /// Set roles read type and name IDENTs, RDSET always and RSET or SET only under flags T and
        /// N; OBJECT reads an OBNAME under N; attribute roles read label, count, code, units and
        /// value, each under its own flag and in this order. Count, code and value fall back to
        /// Template when their flags are clear; any other role consumes just the descriptor byte.
        /// </summary>
        public Component COMPONENT(Component_ATTRIBUTE Template = null)
        {
            Component result = new Component();
            result.Descriptor = this.Descriptor();
            if (result.Descriptor.role == Role.RDSET ||
                result.Descriptor.role == Role.RSET ||
                result.Descriptor.role == Role.SET)
            {
                if (result.Descriptor.role == Role.RDSET)
                {
                    result.Type = this.IDENT();
                    result.Name = this.IDENT();
                }
                else
                {
                    if (result.Descriptor.T) { result.Type = this.IDENT(); }
                    if (result.Descriptor.N) { result.Name = this.IDENT(); }
                }

            }
            else if (result.Descriptor.role == Role.OBJECT)
            {
                if (result.Descriptor.N) { result.Objname = this.OBNAME(); }
            }
            else if (result.Descriptor.role == Role.INVATR || result.Descriptor.role == Role.ATTRIB)
            {
                if (result.Descriptor.L) { result.Lable = this.IDENT(); }
                if (result.Descriptor.C) { result.Count = this.UVARI(); }
                else
                {
                    // With neither flag C nor a Template, Count stays null and the value below is
                    // read as a single element.
                    if (Template != null) { result.Count = Template.Count; }
                }
                // The code byte is cast straight to Dlistype; a byte with no matching case in
                // readValue makes the value read nothing.
                if (result.Descriptor.R) { result.Representation_Code = (Dlistype)NextByte(); }
                else
                {
                    if (Template != null) { result.Representation_Code = Template.Representation_Code; }
                }
                if (result.Descriptor.U) { result.Units = this.UNITS(); }
                if (result.Descriptor.V)
                {
                    // Example: flags V and R set, C clear, no Template: count is 1 and one element
                    // of the given code is read; units only label the result.
                    int count = result.Count != null ? result.Count.Value : 1;
                    string units = result.Units != null ? result.Units.Value : null;
                    result.Value = VALUE(result.Representation_Code, count, units);
                }
                else
                {
                    // Without flag V nothing is read from the buffer for the value; only the
                    // template's value is taken, when present.
                    if (Template != null && Template.Value != null) { result.Value = Template.Value; }
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps a reference to Bytes and starts at 0; with null, body stays null and length 0, so
        /// isEnd is true from the start.
        /// </summary>
        public ReadFromBytes(byte[] Bytes)
        {
            if (Bytes != null)
            {
                body = Bytes;
                length = body.Length;
                position = 0;
            }
        }
    }
}
