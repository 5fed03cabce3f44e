#region Usings

using System.IO;
using FEM.Core;
using Mathematics.LA;

#endregion

namespace FEM.IO
{
    /// <summary>
    /// Reads Vectors and Elements from a stream.
    /// </summary>
    public class FEMDataReader
    {
        /// <summary>
        /// Reads a collection of <see cref="Vectors"/>. Old Vectors will be lost.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="count"></param>
        /// <param name="vectors"></param>
        public virtual void ReadVectors(TextReader reader, int count, out Vectors vectors)
        {
            // A fresh collection is always created, so whatever vectors held before is replaced.
            vectors = new Vectors();
            //Set array count to optimize the the index operator
            vectors.Count = count;
            string line;
            int number=0;
            Vector3D value = Vector3D.NaN;
            for (int c = 0; c < count; c++)
            {
                // Reaching the end of the stream early gives a null line. SplitLine then fails on
                // it before any format exception can be thrown.
                line = reader.ReadLine();
                if (Utilities.ParseVectorLine(line, ref number, ref value))
                {
                    // Entries are stored by the number written in the line, not by line order.
                    // Duplicate numbers overwrite earlier ones, and slots never named keep their
                    // default value.
                    vectors[number] = value;
                }
                else
                {
                    throw new NodeFormatException(line);
                }
            }
        }
        /// <summary>
        /// Reads a collection of <see cref="BaseElements"/>. Old elements will be lost.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="count"></param>
        /// <param name="elements"></param>
        public virtual void ReadElements(TextReader reader, int count, ref BaseElements elements)
        {
            // Every element in this block has the same vertex count, fixed by the shape of the
            // collection passed in.
            int count2 = elements.Elements.VertexCount;
            string line;
            int number=0;
            int[] indices= null;
            //Set array count to optimize the the index operator
            elements.Elements.Count = count;
            for (int c = 0; c < count; c++)
            {
                line = reader.ReadLine();
                // A new array is needed for every line because the collection stores the array
                // reference itself; reusing one array would make every element share the last
                // indices.
                indices = new int[count2];
                if (Utilities.ParseIndexLine(line, count2, ref number,ref indices))
                {
                    elements.Elements[number] = indices;
                }
                else
                {
                    throw new ElementFormatException(line);
                }
            }
        }
    }
}
