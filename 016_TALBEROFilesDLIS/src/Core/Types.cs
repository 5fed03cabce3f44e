/*
 * Provides the stream readers, the integer-to-bytes conversion and the size table shared by the
 * value types. The readers take bytes from the current stream position, high byte first where
 * there is more than one, and advance it. At end of stream, bytes that Read does not fill stay 0.
 * Int32ToBytes returns the lowest byte first, and DTIME and UVARI index its result on that basis.
 */
using System.IO;

namespace TALBERO.Files.DLIS.Core
{
    internal static class Types
    {
        /// <summary>
        /// prochitat iz potoka IDENT
        /// </summary>
        /// <param name="Reader">potok</param>
        /// <returns></returns>
        public static string ReadIDENT(Stream Reader)
        {
            // A single length byte precedes the characters, so 03 41 42 43 reads as "ABC".
            int length = ReadByte(Reader);
            return ReadString(Reader, length);
        }


        /// <summary>
        /// prochitat iz potoka ushort
        /// </summary>
        /// <param name="Reader">potok</param>
        /// <returns></returns>
        public static ushort ReadUSHORT(Stream Reader)
        {
            byte[] array = new byte[2];
            Reader.Read(array, 0, 2);
            // The first byte is the high one: 01 02 gives 258.
            return (ushort)(array[0] * 256 + array[1]);
        }

        /// <summary>
        /// prochitat iz potoka 1 bajt
        /// </summary>
        /// <param name="Reader">potok</param>
        /// <returns></returns>
        public static byte ReadByte(Stream Reader)
        {
            byte[] array = new byte[1];
            Reader.Read(array, 0, 1);
            return array[0];
        }

        /// <summary>
        /// zagruzit stroku iz potoka
        /// </summary>
        /// <param name="Reader">potok</param>
        /// <param name="Length">dlina stroki</param>
        /// <returns></returns>
        public static string ReadString(Stream Reader, int Length)
        {
            string text = "";
            byte[] array = new byte[Length];
            Reader.Read(array, 0, Length);
            text = "";
            for (int i = 0; i < Length; i++)
            {
                // Each byte becomes the character with the same code, so no encoding is applied
                // and bytes above 127 map to Latin-1 code points.
                text += (char)array[i];
            }
            return text;
        }

        /// <summary>
        /// konvertirovat znachenie tipa int v 4 bajta
        /// </summary>
        /// <param name="value">zachenie tipa int</param>
        /// <returns></returns>
        internal static byte[] Int32ToBytes(int value)
        {
            // Stores the lowest byte first: 0x01020304 gives 04 03 02 01. The shifts change only
            // the parameter's local copy.
            byte[] array = new byte[4];
            array[0] = (byte)value;
            array[1] = (byte)(value >>= 8);
            array[2] = (byte)(value >>= 8);
            array[3] = (byte)(value >>= 8);
            return array;
        }

        /// <summary>
        /// vozvrashaet kol-vo bajt v zavisimosti ot tipa
        /// </summary>
        /// <param name="Representation_Code">tip</param>
        /// <returns></returns>
        public static byte Size(Dlistype Representation_Code)
        {
            // Fixed byte widths per representation code, grouped by size; e.g. FDOUBL and DTIME
            // take 8 bytes and FDOUB2 takes 24.
            if (Representation_Code == Dlistype.SSHORT || Representation_Code == Dlistype.USHORT || Representation_Code == Dlistype.STATUS)
            {
                return 1;
            }
            if (Representation_Code == Dlistype.FSHORT || Representation_Code == Dlistype.SNORM || Representation_Code == Dlistype.UNORM)
            {
                return 2;
            }
            if (Representation_Code == Dlistype.FSINGL || Representation_Code == Dlistype.ISINGL || Representation_Code == Dlistype.VSINGL || Representation_Code == Dlistype.SLONG || Representation_Code == Dlistype.ULONG)
            {
                return 4;
            }
            if (Representation_Code == Dlistype.FSING1 || Representation_Code == Dlistype.FDOUBL || Representation_Code == Dlistype.CSINGL || Representation_Code == Dlistype.DTIME)
            {
                return 8;
            }
            if (Representation_Code == Dlistype.FSING2)
            {
                return 12;
            }
            if (Representation_Code == Dlistype.FDOUB1 || Representation_Code == Dlistype.CDOUBL)
            {
                return 16;
            }
            if (Representation_Code == Dlistype.FDOUB2)
            {
                return 24;
            }
            // Any code not listed above returns 0.
            return 0;
        }

    }
}
