#region Usings

using System.IO;
using FEM.Core;
using Mathematics.LA;

#endregion

namespace FEM.IO
{
    /// <summary>
    /// Reads values from a stream.
    /// </summary>
    public class FEMResultReader
    {
        /// <summary>
        /// Reads a resultspace of scalars.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="count"></param>
        /// <returns>The result read.</returns>
        public virtual ScalarSurfaceResult ReadScalar(TextReader reader, int count)
        {
            // Each reader assumes the stream is positioned at the first value line and consumes
            // exactly count lines.
            ScalarSurfaceResult result = new ScalarSurfaceResult();
            //Set array count to optimize the the index operator
            result.Result.Count = count;
            string line;
            int number = 0; double value = double.NaN;
            for (int c = 0; c < count; c++)
            {
                line = reader.ReadLine();
                if (Utilities.ParseScalarLine(line, ref number, ref value))
                {
                    result.Result[number] = value;
                }
                else
                {
                    throw new ResultFormatException(line);
                }
            }
            return result;
        }
        /// <summary>
        /// Reads a resultspace of vectors.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="count"></param>
        /// <returns>The result read.</returns>
        public virtual VectorSurfaceResult ReadVector(TextReader reader, int count)
        {
            VectorSurfaceResult result = new VectorSurfaceResult();
            //Set array count to optimize the the index operator
            result.Result.Count = count;
            string line;
            int number = 0; Vector3D value = Vector3D.NaN;
            for (int c = 0; c < count; c++)
            {
                line = reader.ReadLine();
                if (Utilities.ParseVectorLine(line, ref number, ref value))
                {
                    result.Result[number] = value;
                }
                else
                {
                    throw new ResultFormatException(line);
                }
            }
            return result;
        }
        /// <summary>
        /// Reads a resultspace of tensors.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="count"></param>
        /// <returns>The result read.</returns>
        public virtual TensorSurfaceResult ReadTensor(TextReader reader, int count)
        {
            TensorSurfaceResult result = new TensorSurfaceResult();
            //Set array count to optimize the the index operator
            result.Result.Count = count;
            string line;
            int number = 0; Tensor3D value = Tensor3D.NaN;
            for (int c = 0; c < count; c++)
            {
                line = reader.ReadLine();
                if (Utilities.ParseTensorLine(line, ref number, ref value))
                {
                    result.Result[number] = value;
                }
                else
                {
                    throw new ResultFormatException(line);
                }
            }
            return result;
        }

        /// <summary>
        /// Reads a resultspace of <see cref="ResultType"/> rtype.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="rtype"></param>
        /// <param name="count"></param>
        /// <returns>The result read.</returns>
        public virtual ElementResult ReadValues(TextReader reader, ResultType rtype, int count)
        {
            // Dispatches on the type named in the section header, so the line layout must match
            // it. An unknown type throws before any line is read.
            ElementResult result = null;
            switch (rtype)
            {
                case ResultType.Scalar:
                    result = ReadScalar(reader, count);
                    break;
                case ResultType.Vector:
                    result = ReadVector(reader, count);
                    break;
                case ResultType.Tensor:
                    result = ReadTensor(reader, count);
                    break;
                case ResultType.None:
                default:
                    throw new DataTypeException(rtype);
            }
            return result;
        }
    }
}
