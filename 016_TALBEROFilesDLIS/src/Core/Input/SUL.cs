using System;
using System.IO;


/// <summary> Файл, в котором собраны классы, определяющие структуру файла на разных уровнях
/// абстракции.
/// </summary>
namespace TALBERO.Files.DLIS.Core.Input
{
    //IV. 3 The Storage Unit Label SUL
    internal class SUL
    {
        #region CONSTRUCTORS
        public SUL()
        {

        }

        /// <summary>
        /// Reads 80 bytes in total: 4 + 5 + 6 + 5 + 60, in the on-disk field order.
        /// </summary>
        public SUL(Stream Reader)
        {
            SequenceNumber = Types.ReadString(Reader, 4);
            Version = Types.ReadString(Reader, 5);
            StorageUnitStructure = Types.ReadString(Reader, 6);
            MaxRecordLength = Types.ReadString(Reader, 5);
            SetIdentifier = Types.ReadString(Reader, 60);
        }
        #endregion

        public string SequenceNumber = ""; //4 символа
        public string Version = ""; //5 символов
        public string StorageUnitStructure = ""; //6 символов
        public string MaxRecordLength = ""; //5 символов
        public string SetIdentifier = ""; //60 символов

        /// <summary>
        /// Accepts only a 4-character sequence number, a version shaped like "V?." and the record
        /// structure identifier; the maximum record length and the set identifier are not checked.
        /// </summary>
        public bool Checked()
        {
            return SequenceNumber.Length == 4 &&
                Version.Length == 5 &&
                Version[0] == 'V' &&
                Version[2] == '.' &&
                StorageUnitStructure == DlisIdentifierResource.RECORD;
        }
    }
}
