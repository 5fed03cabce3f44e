/*
 * Plain data holder for one named file parameter, with its value, units and description as
 * strings, set together through the four-argument constructor or one at a time.
 */
using TALBERO.Tmpl.Templates.Parameters;

namespace TALBERO.Reading
{
    public class DataFileParametersItem 
    {
        public DataFileParametersItem() { }
        public DataFileParametersItem(string name, string value, string units, string description)
        {
            Name = name;
            Value = value;
            Units = units;
            Description = description;
        }
        public string Name { get; set; }
        public string Value { get; set; }
        public string Units { get; set; }
        public string Description { get; set; }
    }
}
