/*
 * Record for a type, written as its name followed by optional parameters in angle brackets.
 */
using System.IO;
using System.Collections.Generic;

namespace TALBERO.Saving
{
    public class TypeDataRecord : BaseDataRecord
    {
        protected string typeName;
        protected List<string> parameters;


        public TypeDataRecord(string type, List<string> prms)
        {
            typeName = type;
            parameters = prms;
        }

        /// <summary>
        /// "List" with ["Int32"] gives "List&lt;Int32&gt;", and "Dict" with ["A","B"] gives
        /// "Dict&lt;A:B&gt;". Null or empty parameters give the bare name.
        /// </summary>
        public string GetFullString()
        {
            string s = string.Empty;
            if (parameters != null && parameters.Count > 0)
            {
                s = parameters[0];
                for (int i = 1; i < parameters.Count; i++)
                    s = s + ':' + parameters[i];

                s = '<' + s + '>';
            }

            return typeName + s;
        }

        #region BaseDataRecord Members

        public override void Write(StreamWriter target)
        {
            target.Write(GetFullString());
        }

        #endregion


    }
}
