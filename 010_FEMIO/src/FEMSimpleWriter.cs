/*
 * Writes a BaseResultAssembly to a UTF-8 file in the layout FEMSimpleReader parses: three header
 * lines, Nodes, Normals, an Elements section of per-shape blocks, then one Values section per
 * result. The Begin helpers write the section headers, and FEMDataWriter and FEMResultWriter write
 * the rows beneath them.
 */
#region Usings

using System;
using System.IO;
using FEM.Core;

#endregion

namespace FEM.IO
{
    /// <summary>
    /// Writes FEM objects to a stream.
    /// </summary>
    public class FEMSimpleWriter
    {
        /// <summary>
        /// The reader checks only the first line exactly and skips the next two, so the header has
        /// to remain three lines.
        /// </summary>
        protected void BeginWriting(TextWriter writer, string original)
        {
            //Write to file in order of header standard
            writer.WriteLine("FEM RESULT FILE");
            writer.WriteLine("SOFTWARE: FEMPOSTPROCESSOR");
            writer.WriteLine("ORIGINAL: " + original);

        }
        /// <summary>
        /// The reader skips the blank line, and it steps over the space after the colon before
        /// taking the section data.
        /// </summary>
        protected void BeginSectionWriting(TextWriter writer, string stitle, string sdata)
        {
            writer.WriteLine();
            string sline = " $ " + stitle + ": " + sdata;
            writer.WriteLine(sline);
        }
        protected void BeginNodeWriting(TextWriter writer, int count)
        {
            BeginSectionWriting(writer, "Nodes", count.ToString());
        }
        protected void BeginNormalWriting(TextWriter writer, int count)
        {
            BeginSectionWriting(writer, "Normals", count.ToString());
        }
        protected void BeginElementsWriting(TextWriter writer, int count)
        {
            BeginSectionWriting(writer, "Elements", count.ToString());
        }
        /// <summary>
        /// Block headers get no blank line before them, because the reader takes the line directly
        /// after the previous rows.
        /// </summary>
        protected void BeginElementWriting(TextWriter writer, int count, SurfaceElementShape eshape)
        {
            writer.WriteLine("  " + Types.ShapeToString(eshape) + " " + count.ToString());
        }
        /// <summary>
        /// The reader splits this data into exactly two tokens, so rname must not contain spaces.
        /// </summary>
        protected void BeginResultWriting(TextWriter writer, ResultType rtype, string rname)
        {
            string sline = Types.ResultTypeToString(rtype) + "    " + rname;
            BeginSectionWriting(writer, "Values", sline);
        }

        /// <summary>
        /// Writes a result collection to a file.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="result"></param>
        public void WriteResult(string fileName, BaseResultAssembly result)
        {
            using (StreamWriter swriter = Utilities.CreateWriter(fileName))
            {
                //Header
                BeginWriting(swriter, result.Name);
                BaseElementAssembly assembly = result.Elements as BaseElementAssembly;
                FEMDataWriter dwriter = new FEMDataWriter();
                int nodecount = assembly.AssemblyNodes.Count;
                //Nodes & Normals
                BeginNodeWriting(swriter, nodecount);
                dwriter.WriteVectors(swriter, assembly.AssemblyNodes);
                nodecount = assembly.AssemblyNormals.Count;
                //Nodes & Normals
                BeginNormalWriting(swriter, nodecount);
                dwriter.WriteVectors(swriter, assembly.AssemblyNormals);
                // The reader subtracts each block's row count from this number and stops once it
                // reaches zero or below, so it has to equal the sum of the block row counts.
                int elementscount = assembly.TotalElementCount();
                //Elements
                BeginElementsWriting(swriter, elementscount);
                int Count = assembly.Count;
                int celcount;
                BaseElements elements;
                SurfaceElementShape eshape;
                for (int i = 0; i < Count; i++)
                {
                    elements = assembly[i];
                    celcount = elements.Elements.Count;
                    eshape = Types.Shape(elements.Elements.VertexCount);
                    BeginElementWriting(swriter, celcount, eshape);
                    dwriter.WriteElements(swriter, elements);
                }
                //Results
                FEMResultWriter rwriter = new FEMResultWriter();
                Count = result.Count;
                // The reader reads every result with the node count as its row count, so each
                // result needs one value per node to read back.
                for (int resultcount = 0; resultcount < Count; resultcount++)
                {
                    ElementResult subResult = result[resultcount];

                    BeginResultWriting(swriter, subResult.Type, subResult.Name);
                    rwriter.WriteValues(swriter, subResult.Type, subResult);
                }
            }
        }
    }
}
