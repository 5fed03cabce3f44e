/*
 * Export parameter that adds string properties for mnemonic, value, units and description columns
 * to the base name and value.
 */
using TALBERO.Writing.ParametersExport;

namespace TALBERO.Files.LIS.Export
{
    public class LisExportParameter : ExportParameter
    {
        public LisExportParameter(string name, string value)
            : base(name, value)
        { }

        public string MnemColumn { get; set; }
        public string ValueColumn { get; set; }
        public string UnitsColumn { get; set; }
        public string DescriptionColumn { get; set; }
    }
}
