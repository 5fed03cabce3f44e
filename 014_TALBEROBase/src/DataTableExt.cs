/*
 * Marks every column of a DataTable read-only, blocking later value edits.
 */
using System.Data;

namespace TALBERO.Base
{
    public static class DataTableExt
    {
        public static void SetReadOnly(this DataTable dataTable)
        {
            foreach (DataColumn dc in dataTable.Columns) dc.ReadOnly = true;
        }
    }
}
