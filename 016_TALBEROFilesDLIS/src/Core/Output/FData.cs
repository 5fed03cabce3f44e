/*
 * Builds one frame data record body in memory and writes it out as FDATA segments. The constructor
 * sizes the body once, from the frame's encoded name with its origin set to 10, a UVARI slot
 * holding index and the sum of the channels' Size(), and writes the name and slot; AppendValue and
 * AppendDepthValue then fill channel values in order. Write sends the whole body, so values not
 * yet appended go out as zero bytes, and appending past the sized length throws from CopyTo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TALBERO.Base;

namespace TALBERO.Files.DLIS.Core.Output
{
    internal class FData
    {
        private UVARI slot;
        private Byte[] slotBytes;   
        /// <summary>
        /// Next free byte in body; after construction it points at the first channel value.
        /// </summary>
        private long position;
        private long length;
        private Byte[] body;
        

        public FData(FRAME frame, int index)
        {
                
            OBNAME name = frame.objname;
            name.Origin = new UVARI(10);
            Byte[] nameBytes = ConvertToBytes.ListBytesToArrayBytes(name.ToListBytes());
            slot = new UVARI(index);
            slotBytes = slot.ToBytes();
            int chanelSize = 0;
            foreach (CHANNL ch in frame.Chanels) { chanelSize = chanelSize + ch.Size(); }
            // Example: a name encoding to 8 bytes, a 1-byte slot and two channels of Size 4 give a
            // 17-byte body.
            this.length = nameBytes.Length + slotBytes.Length + chanelSize;
            this.body = new Byte[this.length];
            this.position = 0;
            nameBytes.CopyTo(body, position);
            position = nameBytes.Length;
            slotBytes.CopyTo(body, position);
            position = position + slotBytes.Length;

        }
        /// <summary>
        /// Splits the body into FDATA segments, wraps them into visible records and writes each in
        /// order.
        /// </summary>
        public void Write(Stream Writer)
        {
            IList<byte[]> Segments = new List<byte[]>();
            Segments.AddRange(ConvertToBytes.BodyToSegments(body, LRType.FDATA));
            IList<byte[]> recordSegments = ConvertToBytes.SegmentsToVisibleRecords(Segments);
            foreach (Byte[] bytes in recordSegments)
            {
                Writer.Write(bytes, 0, bytes.Length);
            }

        }

        /// <summary>
        /// FSINGL and VSINGL are encoded as named; any other type, including integer codes, is
        /// written as FDOUBL.
        /// </summary>
        public void AppendDepthValue(double value, Dlistype type = Dlistype.FDOUBL)
        {
            if (type == Dlistype.FSINGL)
            {
                FSINGL v1 = new FSINGL(value);
                Byte[] val = v1.ToBytes();
                val.CopyTo(this.body, position);
                position = position + val.Length;
            }
            else if (type == Dlistype.VSINGL)
            {
                VSINGL v1 = new VSINGL(value);
                Byte[] val = v1.ToBytes();
                val.CopyTo(this.body, position);
                position = position + val.Length;
            }
            else
            {
                FDOUBL v1 = new FDOUBL(value);
                Byte[] val = v1.ToBytes();
                val.CopyTo(this.body, position);
                position = position + val.Length;
            }
        }
        public void AppendValue(double value, Dlistype type = Dlistype.FDOUBL)
        {
            if (type == Dlistype.FSINGL)
            {
                FSINGL v1 = new FSINGL(value);
                Byte[] val = v1.ToBytes();
                val.CopyTo(this.body, position);
                position = position + val.Length;
            }
            else if (type == Dlistype.VSINGL)
            {
                VSINGL v1 = new VSINGL(value);
                Byte[] val = v1.ToBytes();
                val.CopyTo(this.body, position);
                position = position + val.Length;
            }
            else
            {
                FDOUBL v1 = new FDOUBL(value);
                Byte[] val = v1.ToBytes();
                val.CopyTo(this.body, position);
                position = position + val.Length;
            }
        }

        /// <summary>
        /// Every element uses the same type and is appended in array order.
        /// </summary>
        public void AppendValue(double[] values, Dlistype type = Dlistype.FDOUBL)
        {
            foreach (Double d in values)
            {
                double value = (Double)d;
                AppendValue(value, type);
            }
        }



    }
}
