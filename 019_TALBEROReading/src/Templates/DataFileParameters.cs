/*
 * Groups a data file's parameter items with an optional parameters template. The list is created
 * once and exposed through a getter-only property, so callers change its contents but never
 * replace it.
 */
using System.Collections.Generic;
using TALBERO.Tmpl.Templates.Parameters;

namespace TALBERO.Reading.Templates
{
    public class DataFileParameters 
    {
        private IList<DataFileParametersItem> parameters = new List<DataFileParametersItem>();
        public DataFileParameters()
        {
        }
        public IList<DataFileParametersItem> Parameters
        {
            get
            {
                return parameters;
            }
        }
        public ParametersTemplate Template { get; set; }
    }
}
