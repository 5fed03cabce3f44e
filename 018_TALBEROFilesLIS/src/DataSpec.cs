/*
 * Holds one channel entry of an LIS data format specification: its mnemonic, units, byte size,
 * samples per value and presentation code. Parse reads the entry from a stream. Write emits it in
 * the same fixed layout, filling the gaps Parse skips with blanks and zeros. DataSize,
 * CanLoadable, Loadable and Count decide whether the channel's bytes can be decoded and how many
 * values a frame holds. The data reader uses them to either decode the channel or skip its bytes.
 */
using System;
using System.IO;
using TALBERO.Data;

namespace TALBERO.Files.LIS
{
    internal class DataSpec
    {
        /// <summary>
        /// Fixed field widths of the entry; the property setters cut longer strings to this many
        /// characters.
        /// </summary>
        private const Int32 MnemonicsSize = 4;
        private const Int32 UnitsSize = 4;

        private String mnemonics;
        private String units;
        /// <summary>
        /// Starts at 1, and Parse replaces a read 0 with 1, so the samples-per-value count is
        /// normally at least 1.
        /// </summary>
        private Byte theSampleCount = 1;
        /// <summary>
        /// User choice only; the Loadable getter combines it with CanLoadable.
        /// </summary>
        private Boolean theLoadable = true;

        /// <summary>
        /// Byte length of one entry; Parse refuses streams shorter than this.
        /// </summary>
        internal const Int32 Length = 40;

        internal String Mnemonics
        {
            get => this.mnemonics;
            // Longer values keep only their first 4 characters, e.g. "ABCDEF" becomes "ABCD"; a
            // null value throws on the Length access.
            set => this.mnemonics = value.Length <= DataSpec.MnemonicsSize ? value : value.Substring(0, DataSpec.MnemonicsSize);
        }

        internal String Units
        {
            get => this.units;
            set => this.units = value.Length <= DataSpec.UnitsSize ? value : value.Substring(0, DataSpec.UnitsSize);
        }

        internal Byte SampleCount => this.theSampleCount;

        /// <summary>
        /// Signed byte count of the channel inside one frame; the reader skips Math.Abs(Size) bytes
        /// when it does not decode the channel.
        /// </summary>
        internal Int16 Size { get; set; }

        internal Byte PresentationCode { get; set; }

        internal Byte DataSize
        {
            get
            {
                try
                {
                    // An unknown presentation code makes DataConverter throw; mapping that to 0
                    // lets CanLoadable reject the channel instead of failing.
                    return DataConverter.DataSize((PresentationCode)this.PresentationCode);
                }
                catch (DataConverterException)
                {
                    return 0;
                }
            }
        }

        internal Boolean CanLoadable
        {
            get
            {
                if (!DataConverter.IsCodeCorrect((PresentationCode)this.PresentationCode))
                {
                    return false;
                }
                else
                {
                    // All three must be positive; a zero DataSize here also keeps the division in
                    // Count from running.
                    return (this.Size > 0) && (this.SampleCount > 0) && (this.DataSize > 0);
                }
            }
        }

        internal Boolean Loadable
        {
            // Setting true cannot force loading, because the getter still requires CanLoadable.
            get => this.theLoadable && this.CanLoadable;
            set => this.theLoadable = value;
        }

        internal Int32 Count
        {
            get
            {
                if (!this.CanLoadable)
                {
                    return 0;
                }
                else
                {
                    // Values per sample by integer division: Size 24, DataSize 4 and SampleCount 2
                    // give 24/4/2 = 3, and a remainder is dropped, so Size 10 with DataSize 4 and
                    // one sample gives 2.
                    return Convert.ToInt32(Math.Abs(this.Size) / this.DataSize / this.SampleCount);
                }
            }
        }

        internal CanalKind CanalKind { get; set; }

        internal void Parse(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);

            // Checks the total stream length before reading the entry field by field.
            if (stream.Length < DataSpec.Length)
            {
                throw new EndOfStreamException();
            }

            Byte[] data = reader.ReadBytes(DataSpec.MnemonicsSize);
            this.Mnemonics = DataConverter.ToString(65, data);

            Int32 offset = 14;
            // Skips the 14 bytes that Write fills with 6 and 8 blanks between the mnemonic and the
            // units.
            stream.Position += offset;

            data = reader.ReadBytes(DataSpec.UnitsSize);
            this.Units = DataConverter.ToString(65, data);

            offset = 6;
            // Skips the six bytes between the units and Size.
            stream.Position += offset;

            data = reader.ReadBytes(DataConverter.DataSize(TALBERO.Files.LIS.PresentationCode.Int16));
            this.Size = Convert.ToInt16(DataConverter.ToInt(79, data));

            offset = 3;
            // Skips the three bytes between Size and the sample count.
            stream.Position += offset;

            this.theSampleCount = reader.ReadByte();
            // A byte is never negative, so this only catches 0, which would otherwise make
            // CanLoadable false.
            if (this.theSampleCount <= 0)
            {
                this.theSampleCount = 1;
            }
            this.PresentationCode = reader.ReadByte();
        }

        /// <summary>
        /// Writes the fields in the order Parse reads them; fields this class does not keep are
        /// written as blanks or zeros, so only mnemonic, units, size, sample count and presentation
        /// code carry data.
        /// </summary>
        internal void Write(BinaryWriter writer)
        {
            // Short mnemonics are padded with spaces to the 4-character width so every later field
            // keeps its offset.
            String paddedMnemonics = this.Mnemonics.PadRight(DataSpec.MnemonicsSize);
            writer.Write(DataConverter.ToBytes(paddedMnemonics));

            String unused6 = new String(' ', 6);
            writer.Write(DataConverter.ToBytes(unused6));

            String unused8 = new String(' ', 8);
            writer.Write(DataConverter.ToBytes(unused8));

            String paddedUnits = this.Units.PadRight(DataSpec.UnitsSize);
            writer.Write(DataConverter.ToBytes(paddedUnits));

            Byte unused = 0;
            writer.Write(unused);

            Byte api = 0;
            writer.Write(api);

            Byte file = 0;
            writer.Write(file);

            Byte size = 0;
            writer.Write(size);

            Int16 process = 0;
            writer.Write(DataConverter.ToBytes(process));

            writer.Write(DataConverter.ToBytes(this.Size));

            writer.Write(DataConverter.ToBytes((Int16)0));

            Byte reprCode = 0;
            writer.Write(reprCode);

            writer.Write(this.SampleCount);

            writer.Write(this.PresentationCode);

            writer.Write((Byte)0);

            writer.Write(DataConverter.ToBytes(0));
        }

        public override String ToString()
        {
            return this.Mnemonics;
        }

    }
}
