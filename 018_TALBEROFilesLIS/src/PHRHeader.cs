/*
 * Reads and writes the 4-byte physical record header: a big-endian 2-byte total length that
 * includes these 4 bytes, then 2 flag bytes. Read validates the length, takes the Next and
 * Previous continuation flags and sums Tail, which is 0 to 6 trailer bytes. Write emits the length
 * and the two continuation flags only, leaving every other flag bit zero. Read failures surface as
 * PHRHeaderException.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using TALBERO.Base.Algorithms;

namespace TALBERO.Files.LIS
{
    internal class PHRHeader
    {
        #region [Public Constants]

        internal const int Size = 4;

        #endregion [Public Constants]

        #region [Private Constants]

        private const int flagsSize = 2;

        #endregion [Private Constants]

        #region [Public Constants]

        internal const int MaxSize = 32000;

        #endregion [Public Constants]

        #region [Private Fields]

        private ushort length;
        private byte tail;

        #endregion [Private Fields]

        #region [Constructors]

        internal PHRHeader()
        {
        }

        /// <summary>
        /// Stores the payload size plus the header, so 100 gives a Length of 104. A negative size,
        /// or a total above 0xFFFF, throws ArgumentException.
        /// </summary>
        internal PHRHeader(int logicalRecordSize)
        {
            if (logicalRecordSize < 0 || logicalRecordSize + Size > 0xFFFF)
            {
                string message = string.Format(CultureInfo.CurrentCulture, "logicalRecordSize == {0:D}", logicalRecordSize);
                throw new ArgumentException(message, "logicalRecordSize");
            }

            this.length = (ushort)(logicalRecordSize + Size);
        }

        #endregion [Constructors]

        #region [Internal Properties]

        /// <summary>
        /// Number of trailer bytes after the record's data, at 2 for each trailer flag set in Read.
        /// </summary>
        internal byte Tail
        {
            get { return tail; }
        }

        internal bool Previous { get; set; }
        internal bool Next { get; set; }

        /// <summary>
        /// Total physical record length, including this 4-byte header.
        /// </summary>
        internal ushort Length
        {
            get { return length; }
        }

        #endregion [Internal Properties]

        #region [Internal Methods]

        internal void Read(Stream stream)
        {
            try
            {
                // The reader is left undisposed, so the caller's stream stays open.
                BinaryReader reader = new BinaryReader(stream);

                byte[] sizeBytes = reader.ReadBytes(2);
                try
                {
                    // A short read at the end of the stream gives fewer than 2 bytes, which
                    // GetUInt16 rejects.
                    this.length = DataConverter.GetUInt16(sizeBytes);
                }
                catch (DataConverterException)
                {
                    throw new PHRHeaderException();
                }

                // A length below 4 cannot even hold this header.
                if (length < Size)
                {
                    throw new PHRHeaderException();
                }

                byte[] flagsData = reader.ReadBytes(flagsSize);
                if (flagsData.Length != flagsSize)
                {
                    throw new PHRHeaderException();
                }

                // BitArray puts each byte's least significant bit first. Indexes 8 and 9 are
                // therefore the two low bits of the second byte, and indexes 2 to 4 are bits of
                // the first byte.
                BitArray bits = new BitArray(flagsData);
                this.Next = (bits[(int) BitFlags.Next]);
                this.Previous = (bits[(int) BitFlags.Prev]);

                // Each of the three trailer flags adds 2 bytes. With the file and record number
                // bits set, Tail is 4.
                tail = 0;
                if (bits[(int) BitFlags.IsFileNumber])
                {
                    tail += 2;
                }
                if (bits[(int) BitFlags.IsRecordNumber])
                {
                    tail += 2;
                }
                if (bits[(int) BitFlags.CheckSumTypeBit2])
                {
                    tail += 2;
                }
            }
            catch (IOException)
            {
                throw new PHRHeaderException();
            }            
        }

        internal void Write(BinaryWriter writer)
        {
            byte[] lengthBytes = DataConverter.ToBytes(length);
            writer.Write(lengthBytes);

            byte[] flagsBytes = new byte[2];
            flagsBytes.Fill((byte)0);

            // Only Next and Previous are set, so a header written here always has a Tail of 0 when
            // read back.
            BitArray bits = new BitArray(flagsBytes);
            bits[(int) BitFlags.Next] = this.Next;
            bits[(int) BitFlags.Prev] = this.Previous;

            bits.CopyTo(flagsBytes, 0);
            writer.Write(flagsBytes);
        }

        #endregion [Internal Methods]

        #region [Private Enums]

        /// <summary>
        /// Values are bit indexes into the 16-bit BitArray built from the two flag bytes, not
        /// masks.
        /// </summary>
        private enum BitFlags
        {
            Next = 0x08,
            Prev = 0x09,

            IsFileNumber = 0x02,
            IsRecordNumber = 0x03,

            CheckSumTypeBit2 = 0x04,

        }

        #endregion [Private Enums]

    }
}
