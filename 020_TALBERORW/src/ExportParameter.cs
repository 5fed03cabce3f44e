/*
 * Holds one named value for export; name and value are fixed at construction, while units,
 * description and table stay settable.
 */
namespace TALBERO.RW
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
