/*
 * Turns an error code into a description taken from DlisCoreResource: codes 1 to 9 each pick their
 * own resource string, and any other code keeps an empty description while Code still reports it.
 */
namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// Коды ошибок сегмента логической записи
    /// </summary>
    internal static class Error
    {
        /// <summary>
        /// Named codes for logical record segment faults; their values 3, 4 and 5 select the
        /// Error3, Error4 and Error5 descriptions in Dliserror.
        /// </summary>
        internal const int IncorrectBodyLength = 3, IllegalLength = 4, RecordBoundaryViolation = 5;
    }

    public class Dliserror
    {
        private int code = 0;
        private string description = "";

        public Dliserror(int index)
        {
            // Code is stored first because each comparison below reads it through the Code
            // property.
            code = index;
            if (Code == 1) { description = DlisCoreResource.Error1; }
            if (Code == 2) { description = DlisCoreResource.Error2; }
            if (Code == 3) { description = DlisCoreResource.Error3; }
            if (Code == 4) { description = DlisCoreResource.Error4; }
            if (Code == 5) { description = DlisCoreResource.Error5; }
            if (Code == 6) { description = DlisCoreResource.Error6; }
            if (Code == 7) { description = DlisCoreResource.Error7; }
            if (Code == 8) { description = DlisCoreResource.Error8; }
            if (Code == 9) { description = DlisCoreResource.Error9; }
        }
        /// <summary>
        /// Код ошибки
        /// </summary> 
        public int Code { get { return code; } }
        /// <summary>
        /// Описание ошибки
        /// </summary> 
        public string Description { get { return description; } }
    }
}
