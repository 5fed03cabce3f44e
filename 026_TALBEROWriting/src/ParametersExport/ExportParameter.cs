/*
 * Plain record of one parameter to export: a fixed name and value, plus settable units,
 * description and target table.
 */
namespace TALBERO.Writing.ParametersExport
{
    public class ExportParameter
    {
        public ExportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
        public string Units { get; set; }
        public string Description { get; set; }
        public string Table { get; set; }
    }
}
