#region Usings

using System.IO;
using FEM.Core;

#endregion

namespace FEM.IO
{
    /// <summary>
    /// Writes values to a stream.
    /// </summary>
    public class FEMResultWriter
    {
        /// <summary>
        /// Writes a scalar result to the given stream.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="result"></param>
        public virtual void WriteScalar(TextWriter writer, ScalarSurfaceResult result)
        {

            string sline;
            //Write the results
            int count = result.Result.Count;
            for (int c = 0; c < count; c++)
            {
            	// The index written here is what the reader uses as the storage slot.
            	sline = Utilities.BuildScalarLine(c, result.Result[c]);
                writer.WriteLine(sline);
            }
        }

        /// <summary>
        /// Writes a vector result to the given stream.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="result"></param>
        public virtual void WriteVector(TextWriter writer, VectorSurfaceResult result)
        {

            string sline;
            //Write the results
            int count = result.Result.Count;
            for (int c = 0; c < count; c++)
            {
            	sline = Utilities.BuildVectorLine(c, result.Result[c]);
                writer.WriteLine(sline);
            }
        }

        /// <summary>
        /// Writes a tensor result to the given stream.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="result"></param>
        public virtual void WriteTensor(TextWriter writer, TensorSurfaceResult result)
        {

            string sline;
            //Write the results
            int count = result.Result.Count;
            for (int c = 0; c < count; c++)
            {
            	sline = Utilities.BuildTensorLine(c, result.Result[c]);
                writer.WriteLine(sline);
            }
        }
		
        /// <summary>
        /// Writes a resultspace of <see cref="ResultType"/> rtype.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="rtype"></param>
        /// <param name="result"></param>
        public virtual void WriteValues(TextWriter writer, ResultType rtype, ElementResult result)
        {
            // The cast must match rtype; a mismatched result throws InvalidCastException rather
            // than DataTypeException.
            switch (rtype)
            {
                case ResultType.Scalar:
                    WriteScalar(writer, (ScalarSurfaceResult)result);                    
                    break;
                case ResultType.Vector:
                    WriteVector(writer, (VectorSurfaceResult)result);                   
                    break;
                case ResultType.Tensor:
					WriteTensor(writer, (TensorSurfaceResult)result);
                    break;
                case ResultType.None:
                default:
                    throw new DataTypeException(rtype);
            }
            return;
        }
    }
}
