using System;
using System.Linq;
using System.IO;

namespace TALBERO.Files.DLIS.Core
{
    //IV. 2.2 Logical Record Segment Encryption Packet
    //Описание формата не полное. Так как задача программы только читать файлы,
    //информация об этих полях не будет учитываться. 
    //Просто эти поля будут прочтены из файла и не обработаны,
    //чтобы не наруишить корректность чтения следующих данных.
    internal class LRSEP
    {

        #region VARIABLES

        private ushort _Length;

        public ushort Length
        {
            get { return _Length; }
            set { _Length = value; }
        }


        public byte[] Info; //(mod 4) байт
        #endregion


        #region CONSTRUCTORS
        public LRSEP(Stream Reader)
        {
            // The packet's own Length includes its two 2-byte fields, so a packet of Length 10
            // carries 6 bytes of Info.
            Length = Types.ReadUSHORT(Reader);
            // The second ushort is read only to advance past it.
            Types.ReadUSHORT(Reader);
            if (_Length > 4)
            {
                Info = new byte[Length - 4];
                Reader.Read(Info, 0, Info.Count());
            }
            else if (_Length == 4) Info = null;
        }
        #endregion
    }
}
