/*
 * Holds an LIS information table in memory as named columns of string cells, and reads and writes
 * single entries in binary. InformationComponent decodes one entry from a stream: a four-byte
 * header, four mnemonic bytes, four unit bytes, then the value. It encodes the entry back with a
 * float or character code, chosen by whether its text parses as a number. InformationTable keeps
 * one StringCollection per mnemonic, all of equal length, and AddParameter always writes into the
 * last row. CreateRow starts a new row, and AddParameter creates the first row itself when the
 * table is empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
namespace TALBERO.Files.LIS
{
    internal class InformationComponent
    {
        internal const Int32 UnitsMaxLength = 4;
        internal const Int32 MnemonicsMaxLength = 4;
        internal const Int32 DataMaxSize = 255;

        //размер одного component
        private const Int32 headerSize = 4;

        /// <summary>
        /// Byte count declared for the value. The Data setter sets it to the text length, and
        /// SetDataLength replaces it with the float size. Size and Write both use it.
        /// </summary>
        private Int32 dataLength;

        internal Int32 Size
        {
            get
            {
                // Four mnemonic bytes plus four unit bytes make the 8. A component holding the
                // text "12.5", before SetDataLength runs, has a size of 8 + 4 + 4 = 16.
                return 8 + headerSize + dataLength;
            }
        }

        internal String Data
        {
            get
            {
                return data;
            }
            set
            {
                // Longer text is cut to 255 characters, which keeps dataLength within the single
                // length byte that Write emits.
                if (value.Length <= DataMaxSize)
                {
                    data = value;
                }
                else
                {
                    data = value.Substring(0, DataMaxSize);
                }
                dataLength = data.Length;
            }
        }

        internal String Mnemonics
        {
            get
            {
                return mnemonics;
            }
            set
            {
                if (value.Length <= MnemonicsMaxLength)
                {
                    mnemonics = value;
                }
                else
                {
                    mnemonics = value.Substring(0, MnemonicsMaxLength);
                }
            }
        }

        internal String Units
        {
            get
            {
                return units;
            }
            set
            {
                if (value.Length <= UnitsMaxLength)
                {
                    units = value;
                }
                else
                {
                    units = value.Substring(0, UnitsMaxLength);
                }
            }
        }

        internal InformationComponentType Type
        {
            get;
            set;
        }

        internal void Read(System.IO.Stream stream)
        {
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);

            // An unknown type byte falls back to BeginBlock rather than failing.
            Byte type = reader.ReadByte();
            if (Enum.IsDefined(typeof(InformationComponentType), type))
            {
                Type = (InformationComponentType)type;
            }
            else
            {
                Type = InformationComponentType.BeginBlock;
            }
            Byte presentationCode = reader.ReadByte();
            Byte length = reader.ReadByte();
            reader.ReadByte();//спецификатор индивидуальных хедеров
            Byte[] mnemonic = reader.ReadBytes(MnemonicsMaxLength);
            // Mnemonic and unit fields are always decoded as characters and assigned to the fields
            // directly, bypassing the truncating setters.
            mnemonics = DataConverter.ToString((Byte)PresentationCode.Characters, mnemonic);

            Byte[] unit = reader.ReadBytes(UnitsMaxLength);
            units = DataConverter.ToString((Byte)PresentationCode.Characters, unit);

            Byte[] data = reader.ReadBytes(length);
            // The value is decoded with the entry's own presentation code and goes through the
            // Data setter, so it is truncated and dataLength is updated.
            Data = DataConverter.ToString(presentationCode, data);
        }

        private String mnemonics = String.Empty, units = String.Empty, data = String.Empty;

        internal void Write(System.IO.BinaryWriter writer)
        {
            writer.Write((Byte)Type);
            Single value = 0;
            // A value whose text parses as a Single is written as a high-resolution float, and
            // anything else as characters. SetDataLength applies the same test.
            bool isFloat = Single.TryParse(Data, out value);
            if (isFloat)
            {
                writer.Write((Byte)PresentationCode.Float32HighResolution);
            }
            else
            {
                writer.Write((Byte)PresentationCode.Characters);
            }
            // The length byte is dataLength. It matches the float bytes written below only after
            // SetDataLength has run; until then it holds the text length.
            writer.Write((byte)dataLength);
            writer.Write((Byte)0);//спецификатор индивидуальных хедеров

            // Padding to four characters fills the fixed-width fields; the setters already cap
            // both at four.
            String temp = Mnemonics.PadRight(MnemonicsMaxLength);
            writer.Write(DataConverter.ToBytes(temp));
            temp = Units.PadRight(UnitsMaxLength);
            writer.Write(DataConverter.ToBytes(temp));

            if (isFloat)
            {
                writer.Write(DataConverter.ToBytes(value, (PresentationCode)(Byte)PresentationCode.Float32HighResolution));
            }
            else
            {
                writer.Write(DataConverter.ToBytes(Data));
            }
        }

        /// <summary>
        /// Call this before Write, and before reading Size, for numeric values. For text it leaves
        /// dataLength at the character count.
        /// </summary>
        internal void SetDataLength()
        {
            Single value = 0;
            bool isFloat = Single.TryParse(Data, out value);
            if (isFloat)
            {
                dataLength = DataConverter.DataSize(PresentationCode.Float32HighResolution);
            }
        }
    }

    internal class InformationTable : IDisposable
    {
        String theHeader;
        /// <summary>
        /// Maps each mnemonic to its column; every column holds exactly theTableSize cells.
        /// </summary>
        Dictionary<String, StringCollection> theTable;
        UInt32 theTableSize;

        internal InformationTable()
        {
            theTable = new Dictionary<string, StringCollection>();
        }

        internal String Header
        {
            get
            {
                return theHeader;
            }
            set
            {
                theHeader = value;
            }
        }

        internal UInt32 ColumnCount
        {
            get
            {
                return Convert.ToUInt32(theTable.Count);
            }
        }

        internal UInt32 RowCount
        {
            get
            {
                return theTableSize;
            }
        }

        internal Dictionary<String, StringCollection>.KeyCollection MnemonicsSet
        {
            get
            {
                return theTable.Keys;
            }
        }

        internal StringCollection this[String mnemonics]
        {
            get
            {
                // An unknown mnemonic throws KeyNotFoundException from the dictionary.
                return theTable[mnemonics];
            }
        }

        internal void AddParameter(String mnemonics, String data)
        {
            // Ensures there is a row to write into, so the first parameter added to an empty table
            // lands in row 0.
            if (theTableSize == 0)
            {
                CreateRow();
            }

            if (!theTable.ContainsKey(mnemonics))
            {
                StringCollection column = new StringCollection();
                // A column added after rows already exist is back-filled with empty cells, keeping
                // all columns the same height. With 3 rows, a new mnemonic gets three empty cells,
                // and then cell 2 receives the data.
                for (Int32 i = 0; i < theTableSize; i++)
                {
                    column.Add(String.Empty);
                }

                theTable.Add(mnemonics, column);
            }
            // Writes to the last row only. A repeated mnemonic in the same row overwrites the
            // earlier value.
            theTable[mnemonics][(Int32)theTableSize - 1] = data;
        }

        internal void CreateRow()
        {
            foreach (StringCollection column in theTable.Values)
            {
                column.Add(String.Empty);
            }
            theTableSize++;
        }

        #region IDisposable Members
        Boolean disposed;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Only the explicit path clears the table; the finalizer passes false and just
                    // sets the flag.
                    theTable.Clear();
                }
            }
            disposed = true;
        }

        ~InformationTable()
        {
            Dispose(false);
        }
        #endregion
    }
}
