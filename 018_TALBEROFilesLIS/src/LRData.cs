/*
 * Logical data record whose body may be split over several physical fragments in the file. Load
 * only notes each fragment's position and length. ReadData later seeks to each fragment and joins
 * them into one buffer for the data reader. AddToFile attaches the record to the most recent
 * specification of its logical file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TALBERO.Files.LIS
{
    class LRData : LogicalRecord
    {
        /// <summary>
        /// Where one piece of the record body starts in the stream, and how many bytes it has.
        /// </summary>
        private struct LRFragment
        {
            public UInt32 thePosition;
            public UInt32 theLength;
        }

        private List<LRFragment> theFragmentSet;

        internal LRData()
        {
            this.theFragmentSet = new List<LRFragment>();
        }

        /// <summary>
        /// Joins fragments in the order they were loaded, e.g. 50 bytes at position 100 and 20
        /// bytes at 300 give a 70-byte buffer, with bytes 0 to 49 from 100 and 50 to 69 from 300.
        /// </summary>
        internal Byte[] ReadData(Stream stream)
        {
            UInt32 length = 0;

            foreach (LRFragment fragment in this.theFragmentSet)
            {
                length += fragment.theLength;
            }

            Byte[] result = new Byte[length];

            BinaryReader reader = new BinaryReader(stream);
            UInt32 offset = 0;
            foreach (LRFragment fragment in this.theFragmentSet)
            {
                stream.Seek(fragment.thePosition, SeekOrigin.Begin);
                Byte[] data = reader.ReadBytes((Int32)fragment.theLength);
                data.CopyTo(result, offset);
                offset += fragment.theLength;
            }
            return result;
        }

        internal override Boolean Parse()
        {
            // Nothing is decoded up front; the body is read on demand through ReadData.
            return true;
        }

        internal override void AddToFile(LogicalFile logicalFile)
        {
            LRSpecification specification = logicalFile.LastSpecification;
            // A data record that appears before any specification is not stored.
            if (specification != null)
            {
                specification.LRDataSet.Add(this);
            }
        }

        protected internal override LRHeaderType HeaderType => LRHeaderType.Data;

        internal override void Load(Stream stream, UInt32 recordSize)
        {
            LRFragment fragment;
            // The stream must already be at the fragment's body, since its current position is
            // recorded and nothing is read.
            fragment.thePosition = Convert.ToUInt32(stream.Position);
            fragment.theLength = recordSize;
            this.theFragmentSet.Add(fragment);
        }

        public override String ToString()
        {
            return LISResources.DataBlock;
        }
    }
}
