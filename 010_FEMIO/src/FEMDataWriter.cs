#region Usings

using System.IO;
using FEM.Core;

#endregion

namespace FEM.IO
{
    /// <summary>
    /// Writes Vectors and Elements to a stream.
    /// </summary>
    public class FEMDataWriter
    {
        /// <summary>
        ///  Writes a vector collection to the given stream.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="vectors"></param>
        public virtual void WriteVectors(TextWriter writer, Vectors vectors)
        {
            int count = vectors.Count;
            string sline;
            //Write the results
            for (int c = 0; c < count; c++)
            {
                // Line numbers are written as the collection index, so reading back puts each
                // value at the same position.
                sline = Utilities.BuildVectorLine(c, vectors[c]);
                writer.WriteLine(sline);
            }
        }

        /// <summary>
        /// Writes an indexline collection with the elements.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="elements"></param>
        public virtual void WriteElements(TextWriter writer, BaseElements elements)
        {
            int count = elements.Elements.Count;
            // The vertex count fixes how many indices every line holds; the reader expects the
            // same count from the block's shape.
            int count2 = elements.Elements.VertexCount;
            string sline;
            //Write the results
            for (int c = 0; c < count; c++)
            {
                sline = Utilities.BuildIndexLine(count2, c, elements.Elements[c]);
                writer.WriteLine(sline);
            }
        }
    }
}
