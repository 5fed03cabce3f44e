#region Usings

using System.Linq;
using FEM.Core;

#endregion

namespace FEM.IO
{
    /// <summary>
    /// An exception to throw if an error occured reading data from or writing data to a file or a stream.
    /// </summary>
    public class FEMIOException : BaseFEMException
    {
        public FEMIOException(string message)
            : base(message)
        {
        }
    }
    public class NodeFormatException : FEMIOException
    {
        /// <summary>
        /// The offending line goes into the message; a null line from an early end of stream shows
        /// as empty.
        /// </summary>
        public NodeFormatException(string nodeline)
            : base("Node line has incorrect format: " + nodeline)
        {
        }
    }
    public class ElementFormatException : FEMIOException
    {
        public ElementFormatException(string eline)
            : base("Element line has incorrect format: " + eline)
        {
        }
    }
    public class ResultFormatException : FEMIOException
    {
        public ResultFormatException(string eline)
            : base("Result line has incorrect format: " + eline)
        {
        }
    }
}
