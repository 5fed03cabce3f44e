/*
 * Wraps a list of ParameterItem entries. The property returns the same live list, so callers add
 * and remove items on it directly.
 */
using System.Collections.Generic;

namespace TALBERO.RW.Templates
{
    /// <summary>
    /// Параметры файла
    /// </summary>
    public class FileParameters
    {
        /// <summary>
        /// Список параметров
        /// </summary>
        private IList<ParameterItem> parameters = new List<ParameterItem>();

        public IList<ParameterItem> Parameters
        {
            get
            {
                return parameters;
            }
        }
    }
}
