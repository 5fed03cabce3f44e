/*
 * Reads a logical record segment header from the current stream position, in this order: a
 * two-byte length, an attribute byte and a type byte.
 */
using System;
using System.IO;

namespace TALBERO.Files.DLIS.Core
{
    //IV. 2.1 Logical Record Segment Header
    internal class LRSH
    {
        private ushort _Length;
        private byte _Attributes;
        private byte _Type;




        public ushort Length
        {
            get { return _Length; }
            set { _Length = value; }
        }




        public byte Attributes
        {
            get { return _Attributes; }
            set { _Attributes = value; }
        }




        public byte Type
        {
            get { return _Type; }
            set { _Type = value; }
        }




        public LRSH()
        {
            Length = 0;
            Attributes = 0;
            // Type starts at 255 rather than 0, so a header that was never read does not look like
            // type 0.
            Type = 255;
        }




        public LRSH(Stream Reader)
        {
            Length = Types.ReadUSHORT(Reader);
            Attributes = Types.ReadByte(Reader);
            Type = Types.ReadByte(Reader);
        }


    }
}
