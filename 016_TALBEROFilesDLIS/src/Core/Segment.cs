/*
 * Parses one logical record segment. It reads the header, decodes the attribute flags, maps the
 * header type to an LRType according to the format, reads the encryption packet if there is one,
 * computes the body bounds, then reads the trailer. This leaves the stream at the segment's end.
 * Problems go into the caller's error list instead of being thrown. Body re-reads the bytes later
 * by seeking, so the stream must stay open and seekable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace TALBERO.Files.DLIS.Core
{
    internal class Segment : IDisposable
    {
        internal Stream reader;

        private Format formatLR = Format.EFLR;
        private LRType typeLR = LRType.Reserved; //Тип конкретного BD
        private long start; //Начало значимого тела сегмента
        private long finish; //Конец значимого тела сегмента
        private long StartSegment; // Начало всего сегмента
        private long FinishSegment; // Конец всего сегмента
        private ushort length; //Длинна всего сегмента согласно заголовку
        private Attr attributes; // Атрибуты
        internal LRSEP EncryptionPacket; // Заголовок блока Encryption Packet 

        private int bodyLength;
        
        private bool disposed;

        public long StartBody { get { return start; } }
        public long FinishBody { get { return finish; } }
        public ushort Length { get { return length; } }
        public Attr Attributes { get { return attributes; } }
        public LRType Type { get { return typeLR; } }
        public int BodyLength { get { return bodyLength; } }

        /// <summary>
        /// Stays -1 unless a padded segment reads its pad count in CalculateBodyLength.
        /// </summary>
        public int Padding = -1;


        /// <summary>
        /// Seeks to the body start and reads from there, so each call moves the shared stream's
        /// position. It returns null when the computed length is zero or negative.
        /// </summary>
        public byte[] Body
        {
            get
            {
                if (bodyLength > 0)
                {
                    reader.Position = start;
                    byte[] bytes = new byte[this.BodyLength];
                    reader.Read(bytes, 0, this.BodyLength);
                    return bytes;
                }
                else return null;
            }
        }



        internal Segment(Stream Reader, IList<Dliserror> Errors)
        {
            reader = Reader;
            // Recorded before the header is read, so that the check at the end can compare start
            // plus declared length with the final position.
            StartSegment = Reader.Position;
            LRSH header = new LRSH(Reader);
            length = header.Length;




            attributes = new Attr(header.Attributes);
            /*************************/
            if (Attributes.b1_format)
            {
                formatLR = Format.EFLR;
            }
            else formatLR = Format.IFLR;



            if (formatLR == Format.EFLR)
            {
                // Explicitly formatted types 0 through 11 are cast directly; 12 and above become
                // Reserved. For the other format only 0, 1 and 127 have named types.
                if (header.Type < 12)
                {
                    typeLR = (LRType)header.Type;
                }
                else typeLR = LRType.Reserved;
            }
            else
            {
                if (header.Type == 0)
                    typeLR = LRType.FDATA;
                else
                    if (header.Type == 1) typeLR = LRType.NOFORMAT;
                else
                        if (header.Type == 127) typeLR = LRType.EndOfData;
                else typeLR = LRType.Reserved;
            }
            /*************************/
            if (Attributes.b5_LRSEP)
            {
                EncryptionPacket = new LRSEP(Reader);
            }



            // Has to come after the encryption packet is read, because the body length subtracts
            // EncryptionPacket.Length and takes the current position as the body start.
            CalculateBodyLength(Reader);
            if (BodyLength < 0)
            {
                Errors.Add(new Dliserror(Error.IncorrectBodyLength));
                // A negative length moves the stream to its end, so the trailer reads below happen
                // at end of stream.
                Reader.Position = Reader.Length;
            }



            if (Attributes.b6_checksum)
            {
                Types.ReadUSHORT(Reader);
            }
            if (Attributes.b7_length)
            {
                ushort tmlen = Types.ReadUSHORT(Reader);
                if (Length != tmlen)
                {
                    Errors.Add(new Dliserror(Error.IllegalLength));
                }
            }
            FinishSegment = Reader.Position;
            // A declared length that disagrees with the bytes actually consumed is reported, but
            // the segment is still built.
            if (StartSegment + Length != FinishSegment)
            {
                Errors.Add(new Dliserror(Error.RecordBoundaryViolation));
            }
        }




        /// <summary>
        /// Subtracts the 4-byte header, the encryption packet and a 2-byte footer for each of the
        /// checksum and trailing length flags. Example: Length 100 with both trailer flags and no
        /// packet gives 100 - (4 + 4) = 92. If padding is set, the byte at start + 91 holds the pad
        /// count; a count of 3 gives a body of 89. Both branches leave the stream at start + 92,
        /// where the trailer begins.
        /// </summary>
        private void CalculateBodyLength(Stream Reader)
        {
            bodyLength = 0;
            int footer = 0;
            if (attributes.b8_Padding)
            {
                if (Attributes.b6_checksum)
                {
                    footer += 2;
                }
                if (Attributes.b7_length)
                {
                    footer += 2;
                }

                int lenpad = 0;
                if (Attributes.b5_LRSEP)
                {
                    lenpad = Length - (4 + EncryptionPacket.Length + footer);
                }
                else lenpad = Length - (4 + footer);
                start = Reader.Position;
                // Jumps to the last padded byte; ReadByte then advances one more, so the position
                // lands exactly at the trailer.
                Reader.Position += lenpad - 1;
                Padding = Reader.ReadByte();
                bodyLength = lenpad - Padding;
                finish = start + bodyLength;
            }
            else
            {
                if (Attributes.b6_checksum)
                {
                    footer += 2;
                }
                if (Attributes.b7_length)
                {
                    footer += 2;
                }
                if (Attributes.b5_LRSEP)
                {
                    bodyLength = Length - (4 + EncryptionPacket.Length + footer);
                }
                else bodyLength = Length - (4 + footer);
                start = Reader.Position;
                finish = start + bodyLength;
                // Without padding the body runs straight up to the trailer, so the stream skips
                // over the body to it.
                Reader.Position = finish;
            }
        }

        public void Dispose()
        {
            Dispose(true);

            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Closes the stream passed to the constructor itself, so disposing a segment closes that
        /// stream for every other holder.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    reader.Close();
                }
            }
            disposed = true;
        }

    }
}
