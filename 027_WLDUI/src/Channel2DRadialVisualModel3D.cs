/*
 * Draws a two-dimensional channel as a flat sheet in the x-z plane, with sample index mapped to
 * distance from the axis out to the reference radius and depth mapped downward. Relief pushes
 * nodes along y by their sample value. UpdateGeometryData spaces the horizontal positions, and
 * CreateModelMesh builds the undeformed grid from them. UpdateResultValues fills one value per
 * node, and DeformElementNodes lifts the nodes. Rows here hold VarDiv nodes with no seam column,
 * which is why the per-node value filling is overridden.
 */
using System.Windows;

using TALBERO;
using TALBERO.Data;
using TALBERO.WPF;
using TALBERO.Base;
using HelixToolkit.Wpf;
using Mathematics;
using Mathematics.LA;

using System;
using FEM.Core;

namespace WLDUI
{
    public class RadialGeometryData
    {
        public Double[] R;

        public RadialGeometryData()
        {
        }
    }

    [Name(typeof(WLDUIResource), "Channel2DRadialVisualModel3D")]
    public class Channel2DRadialVisualModel3D : Channel2DVisualModel3D
    {
        protected RadialGeometryData gData;

        /// <summary>
        /// Fills results like the base version, but each row has only VarDiv values to match this
        /// mesh's row width; the first four results hold the plot minimum and maximum.
        /// </summary>
        protected override void UpdateResultValues()
        {
            if (mData == null || source == null ||
                elements == null || data == null)
            {
                return;
            }

            double tdepth = mData.ReferenceDepth;
            int zDiv = mData.ZDiv;
            int phiDiv = mData.VarDiv;
            ScalarSurfaceResult dat = data as ScalarSurfaceResult;

            if (plotLimits != null)
            {
                dat.Result[0] = plotLimits.Minimum;
                dat.Result[1] = plotLimits.Minimum;
                dat.Result[2] = plotLimits.Maximum;
                dat.Result[3] = plotLimits.Maximum;
            }

            int i = 4;
            for (int zi = 0; zi <= zDiv; zi++)
            {
                // The row's log depth is the reference depth minus the mesh z of its first node.
                double depth = tdepth - elements.AssemblyNodes[i].X3;
                Depth d = new Depth(depth);
                double[] values = GetDepthValues(d);
                for (int phii = 0; phii < phiDiv; phii++)
                {
                    dat.Result[i] = values[phii];
                    i++;
                }
            }

            data.Update();
        }

        protected virtual void UpdateGeometryData()
        {
            if (mData == null)
                return;

            int rDiv = mData.VarDiv;
            // The positions run from 0 to ReferenceR inclusive over VarDiv points. Example:
            // ReferenceR 0.1 and VarDiv 5 give a step of 0.025 and positions 0, 0.025, 0.05, 0.075
            // and 0.1.
            double rstep = mData.ReferenceR / (rDiv - 1);

            double[] r = new Double[rDiv];

            for (int rri = 0; rri < mData.VarDiv; rri++)
            {
                r[rri] = rri * rstep;
            }

            // Unlike the evolvent model, this table is rebuilt on every call.
            gData = new RadialGeometryData();
            gData.R = r;
        }

        protected override BaseElementAssembly CreateModelMesh()
        {
            if (mData == null)
            {
                return null;
            }

            // Four leading slots for element 0, plus VarDiv nodes per row for ZDiv + 1 rows. Quads
            // span VarDiv - 1 columns and ZDiv rows, plus element 0.
            int elemcount = mData.VarDiv * (mData.ZDiv + 1) + 4;
            int quadcount = (mData.VarDiv - 1) * (mData.ZDiv) + 1;
            double zstep = mData.DepthStep;

            Vectors elenodes = new Vectors();
            elenodes.Count = elemcount;
            Vectors elenormals = new Vectors();
            elenormals.Count = elemcount;

            SurfaceElements elems = new SurfaceQuads();
            elems.Elements.Count = quadcount;

            UpdateGeometryData();

            int zDiv = mData.ZDiv;
            int rDiv = mData.VarDiv; 

            elems.Elements[0] = new int[] { 0, 1, 2, 3 };

            int count = 4;
            int celli = 1;

            for (int zi = 0; zi <= zDiv; zi++)
            {
                double z = -zi * zstep;
                for (int ri = 0; ri < rDiv; ri++)
                {
                    double x = gData.R[ri];
                    // Every node faces +y, the sheet's normal.
                    Vector3D nrm = new Vector3D(0.0, 1.0, 0.0);

                    elenormals[count] = nrm;
                    elenodes[count] = new Vector3D(x, 0.0, z);

                    // Example: VarDiv 3 gives rows of 3 nodes; at row 1, column 1 the node index
                    // is 4 + 3 + 1 = 8, and the quad is {4, 5, 8, 7}.
                    if (zi != 0 && ri != 0)
                    {
                        elems.Elements[celli] = new int[] 
                        {   count - rDiv - 1, 
                            count - rDiv, 
                            count,
                            count - 1 };
                        celli++;
                    }

                    count++;
                }
            }

            elems.Name = source.Name;
            elems.Nodes = elenodes;
            elems.Normals = elenormals;

            BaseElementAssembly assem = new BaseElementAssembly(elenodes, elenormals);
            assem.Name = source.Name;
            assem.Add(elems);
            return assem;
        }

        protected override void DeformElementNodes()
        {
            if (mData == null || elements == null)
            {
                return;
            }

            // The deformed assembly is rebuilt only on a size mismatch. It shares connectivity and
            // normals with the base mesh but has its own nodes.
            if (deformed == null ||
                deformed.AssemblyNodes.Count != elements.AssemblyNodes.Count ||
                deformed.Count != elements.Count)
            {
                Vectors elenodes = new Vectors();
                elenodes.Count = elements.AssemblyNodes.Count;

                deformed = new BaseElementAssembly(elenodes, elements.AssemblyNormals);

                int lim = elements.Count;
                for (int i = 0; i < lim; i++)
                {
                    deformed.Add(elements[i]);
                }
            }

            UpdateGeometryData();

            int zDiv = mData.ZDiv;
            int rDiv = mData.VarDiv;

            double tdepth = mData.ReferenceDepth; 
            double rg =  plotLimits.Length;
            // Displacement per unit value, scaled so that a value swing equal to the plot range
            // moves a node by ReferenceR times ReliefScale. A zero range gives a flat sheet.
            double a = rg != 0.0 ? mData.ReferenceR * mData.ReliefScale / rg : 0.0;

            int count = 4;

            for (int zi = 0; zi <= zDiv; zi++) 
            {
                double depth = elements.AssemblyNodes[count].X3; 
                Depth d = new Depth(tdepth - depth);
                double[] values = GetDepthValues(d);
                for (int ri = 0; ri < rDiv; ri ++)
                {
                    double y = values[ri];
                    // The lift comes from the raw value, not from its distance to the range
                    // centre. Example: ReferenceR 0.1, ReliefScale 0.5, range 10 and a value of 4
                    // give a = 0.005 and a lift of 0.02.
                    double rr = y * a;
                    double x = gData.R[ri];
                    deformed.AssemblyNodes[count] = new Vector3D(x, rr, depth);
                    count++;
                }
            }
        }

        public Channel2DRadialVisualModel3D(Channel2D s, BoreholeViewModel b) : base(s, b)
        {}
    }
}
