/*
 * Parses a whole result file into a BaseResultAssembly in one pass over a UTF-8 stream. ReadResult
 * expects this order: three header lines, a Nodes section, a Normals section, an Elements section
 * made of per-shape blocks, then Values sections until the stream ends. Each protected Begin
 * helper consumes one section header and returns false when it is absent or malformed, and
 * ReadResult turns each false into a FEMIOException. FEMDataReader and FEMResultReader read the
 * rows beneath each header, and SplitIndexed decides whether the scalar components of vector and
 * tensor results are added as well.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.IO;
using FEM.Core;
using Mathematics.LA;

#endregion

namespace FEM.IO
{
    /// <summary>
    /// Reads FEM objects from a stream.
    /// </summary>
    public class FEMSimpleReader
    {
        /// <summary>
        /// Defaults to false, so vector and tensor results are added without their scalar
        /// components unless SplitIndexed is set before ReadResult.
        /// </summary>
        bool splitindexed;
        public bool SplitIndexed
        {
            get
            {
                return splitindexed;
            }
            set
            {
                splitindexed = value;
            }
        }

        /// <summary>
        /// Only the first line is compared with the exact text; the next two are read and discarded
        /// unchecked, matching the two further lines FEMSimpleWriter writes.
        /// </summary>
        protected void BeginReading(TextReader reader)
        {
            //Check header file order
            string str = reader.ReadLine();
            if (str != "FEM RESULT FILE")
            {
                throw new FEMIOException("Unsupported file format.");
            }
            else
            {
                str = reader.ReadLine();
                str = reader.ReadLine();
            }
        }
        /// <summary>
        /// Skips blank or whitespace-only lines, then expects a line beginning with " $ ", the
        /// title and a colon. Returns false at end of stream, when a different title is found, or
        /// when nothing follows the space after the colon.
        /// </summary>
        protected bool BeginSectionReading(TextReader reader, string stitle, out string sdata)
        {
            sdata = string.Empty;

            //Pass by empty lines
            string line;
            do
            {
                line = reader.ReadLine();
            } while (line != null && string.IsNullOrWhiteSpace(line));

            //check for start of section
            string test = " $ " + stitle + ":";
            bool result = line != null && line.StartsWith(test);
            if (result)
            {
                // Example: for title Nodes and line " $ Nodes: 12", test is " $ Nodes:" of length
                // 9, so loc is 10 and sdata is "12". The extra one skips the space after the
                // colon, so a line without that space loses its first data character.
                int loc = test.Length + 1;
                result = loc < line.Length;
                if (result)
                {
                    sdata = line.Substring(loc, line.Length - loc);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns false both when the Nodes header is missing and when its data is not an integer;
        /// the Normals and Elements variants below work the same way.
        /// </summary>
        protected bool BeginNodeReading(TextReader reader, out int count)
        {
            count = 0;
            string line;
            bool result = BeginSectionReading(reader, "Nodes", out line);
            if (result)
            {
                result = int.TryParse(line, out count);
            }
            return result;
        }
        protected bool BeginNormalReading(TextReader reader, out int count)
        {
            count = 0;
            string line;
            bool result = BeginSectionReading(reader, "Normals", out line);
            if (result)
            {
                result = int.TryParse(line, out count);
            }
            return result;
        }
        protected bool BeginElementsReading(TextReader reader, out int count)
        {
            count = 0;
            string line;
            bool result = BeginSectionReading(reader, "Elements", out line);
            if (result)
            {
                result = int.TryParse(line, out count);
            }
            return result;
        }
        /// <summary>
        /// Reads the very next line without skipping blank lines, so a block header must directly
        /// follow the Elements header or the previous block's rows. The line needs exactly two
        /// tokens, a shape name and a row count.
        /// </summary>
        protected bool BeginElementReading(TextReader reader, out int count, out SurfaceElementShape eshape)
        {
            count = 0;
            eshape = SurfaceElementShape.None;

            string line = reader.ReadLine();
            string[] split = Utilities.SplitLine(line);
            bool result = split != null && split.Length == 2;
            if (result)
            {
                eshape = Types.ParseSurfaceElementShape(split[0]);
                result = int.TryParse(split[1], out count);
            }
            return result;
        }
        /// <summary>
        /// The data must split into exactly two tokens, type then name, so a result name containing
        /// a space makes this return false.
        /// </summary>
        protected bool BeginResultReading(TextReader reader, out ResultType rtype, out string rname)
        {
            rname = string.Empty;
            rtype = ResultType.None;
            string line;
            bool result = BeginSectionReading(reader, "Values", out line);
            if (result)
            {
                string[] line2 = Utilities.SplitLine(line);
                result = line2 != null && line2.Length == 2;
                if (result)
                {
                    rtype = Types.ParseResultType(line2[0]);
                    rname = line2[1];
                }
            }
            return result;
        }

        /// <summary>
        /// Reads a result collection from a file.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="result"></param>
        public void ReadResult(string fileName, out BaseResultAssembly result)
        {
            result = null;
            using (StreamReader sreader = Utilities.CreateReader(fileName))
            {
                //Header
                BeginReading(sreader);
                string aname = Path.GetFileName(fileName);
                //Nodes & Normals
                int nodecount;
                BaseElementAssembly assembly = null;
                if (BeginNodeReading(sreader, out nodecount))
                {
                    Vectors nodes;
                    FEMDataReader dreader = new FEMDataReader();
                    dreader.ReadVectors(sreader, nodecount, out nodes);
                    int normalcount;
                    Vectors normals;
                    if (BeginNormalReading(sreader, out normalcount))
                    {
                        dreader.ReadVectors(sreader, normalcount, out normals);
                        int elementcount;
                        int surfaceCount = 0;
                        // The Elements count is the total across all the per-shape blocks that
                        // follow; each block's row count is subtracted until the total reaches
                        // zero or below.
                        if (BeginElementsReading(sreader, out elementcount))
                        {
                            assembly = new BaseElementAssembly();
                            assembly.Name = aname;
                            assembly.AssemblyNodes = nodes;
                            assembly.AssemblyNormals = normals;
                            //Elements
                            while (elementcount > 0)
                            {
                                int celcount;
                                SurfaceElementShape eshape;
                                if (BeginElementReading(sreader, out celcount, out eshape))
                                {
                                    BaseElements elements = ElementFactory.CreateSurfaceElements(eshape);
                                    elements.Nodes = nodes;
                                    elements.Normals = normals;
                                    dreader.ReadElements(sreader, celcount, ref elements);
                                    // The counter runs over all blocks in the file, so two blocks
                                    // of the same shape still get distinct names.
                                    elements.Name = eshape.ToString() + (surfaceCount++).ToString();
                                    assembly.Add(elements);
                                    //Take from those to be read
                                    elementcount -= celcount;
                                }
                                else
                                {
                                    throw new FEMIOException("Could not find Element Type.");
                                }
                            }
                        }
                        else
                        {
                            throw new FEMIOException("Could not find Element section.");
                        }
                    }
                    else
                    {
                        throw new FEMIOException("Could not find Normal section.");
                    }
                }
                else
                {
                    throw new FEMIOException("Could not find Node section.");
                }
                result = new BaseResultAssembly(assembly);
                result.Name = aname;
                //Results
                while (!sreader.EndOfStream)
                {
                    ResultType rtype;
                    string rname;
                    if (BeginResultReading(sreader, out rtype, out rname))
                    {
                        FEMResultReader rreader = new FEMResultReader();
                        // Every result is read with the node count as its row count, so each
                        // result must hold one value per node; a None or unknown type throws
                        // DataTypeException inside ReadValues.
                        ElementResult subResult = rreader.ReadValues(sreader, rtype, nodecount);
                        subResult.Name = rname;
                        subResult.Update();
                        if (subResult is ScalarSurfaceResult)
                        {
                            //Scalars
                            result.Add(subResult);
                        }
                        else
                        {
                            List<ScalarSurfaceResult> sresults = null;
                            if (subResult is VectorSurfaceResult)
                            {
                                //Vectors
                                if (SplitIndexed)
                                {
                                    VectorSurfaceResult v = subResult as VectorSurfaceResult;
                                    // The vector result itself is still added; its scalar
                                    // components follow it in the order ToScalars returns them.
                                    sresults = v.ToScalars();
                                }
                                result.Add(subResult);
                            }
                            else if (subResult is TensorSurfaceResult)
                            {
                                //Tensors
                                if (SplitIndexed)
                                {
                                    TensorSurfaceResult t = subResult as TensorSurfaceResult;
                                    sresults = t.ToScalars();
                                }
                                result.Add(subResult);
                            }
                            if (sresults != null)
                            {
                                //Sidetrack for the components
                                int scount = sresults.Count;
                                for (int i = 0; i < scount; i++)
                                {
                                    result.Add(sresults[i]);
                                }
                            }
                        }
                    }
                    else
                    {
                        throw new FEMIOException("Could not find Value section.");
                    }
                }
            }
        }
    }
}
