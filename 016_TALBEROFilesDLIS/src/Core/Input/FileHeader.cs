/*
 * Validates a file header logical record. The constructor reads the sequence number and id from
 * the first object's first two attribute values. It sets err if the record type, object count, set
 * type, template labels or a length of 124 do not match. Checked then also requires string lengths
 * of 10 and 65.
 */
using System;

namespace TALBERO.Files.DLIS.Core.Input
{
    //4.2 File Header Logical Record
    internal class FileHeader
    {
        private string id = "";
        private string sequenceNmber = "";
        private bool err;

        #region CONSTRUCTORS
        public FileHeader()
        {
        }

        public FileHeader(LogicalRecord LR)
        {
            //Если поля содержат данные в неверном формате, то файл пропускается для работы.
            if (LR.LRType == LRType.FILE_HEADER && LR.OBJECTS.Count == 1)
            {
                // These casts assume both attribute values decode to ASCII; the template labels
                // are checked only afterwards.
                sequenceNmber = ((ASCII)LR.OBJECTS[0].Attributes[0].Value.Value).Value;
                id = ((ASCII)LR.OBJECTS[0].Attributes[1].Value.Value).Value;
            }
            else err = true;
            if (!err)
            {
                err = LR.SET.Type.Value != DlisIdentifierResource.FILEHEADER ||
                    LR.TEMPLATE[0].Lable.Value != DlisIdentifierResource.SEQUENCENUMBER ||
                    LR.TEMPLATE[1].Lable.Value != DlisIdentifierResource.ID ||
                    LR.Length != 124;


            }
        }

        #endregion

        public bool Checked()
        {
            return !err && sequenceNmber.Length == 10 && id.Length == 65;
        }

    }
}
