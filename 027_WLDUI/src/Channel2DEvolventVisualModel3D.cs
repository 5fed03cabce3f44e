/*
 * Builds a closed cylindrical surface at the reference radius for a two-dimensional channel, with
 * one node column per sample and one node row per depth step. UpdateGeometryData caches evenly
 * spaced angles and their sines and cosines. CreateModelMesh lays out the undeformed grid from
 * those tables. DeformElementNodes then moves each node radially by how far its sample value lies
 * from the centre of the plot range. The base class calls CreateModelMesh before
 * DeformElementNodes, and both read the shared Mesh2DData parameters.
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
    public class EvolventGeometryData
    {
        /// <summary>
        /// Angles for one full turn, one per mesh column, so the last entry is 2π and repeats the
        /// first direction.
        /// </summary>
        public Double[] Phi;
        public Double[] Sines;
        public Double[] Cosines;

        public EvolventGeometryData()
        {
        }
    }
    
    [Name(typeof(WLDUIResource), "Channel2DEvolventVisualModel3D")]
    public class Channel2DEvolventVisualModel3D : Channel2DVisualModel3D
    {
        protected EvolventGeometryData gData;

        protected virtual void UpdateGeometryData()
        {
            if (mData == null)
                return;

            // The tables are reused while their length still equals VarDiv + 1, so a change in
            // sample count rebuilds them.
            if (gData != null && gData.Phi != null && 
                gData.Phi.Length == mData.VarDiv + 1)
                return;

            int phiDiv = mData.VarDiv;
            // Example: VarDiv 4 gives a step of π/2 and angles 0, π/2, π, 3π/2 and 2π; the final
            // angle closes the cylinder back onto the first column.
            double phistep = 2 * Math.PI / phiDiv;

            double[] phi = new double[phiDiv + 1];
            double[] sines = new double[phiDiv + 1];
            double[] cosines = new double[phiDiv + 1];

            for (int phii = 0; phii <= mData.VarDiv; phii++)
            {              
                phi[phii] = phii * phistep;
                sines[phii] = Math.Sin(phi[phii]);
                cosines[phii] = Math.Cos(phi[phii]);
            }

            gData = new EvolventGeometryData();
            gData.Phi = phi;
            gData.Sines = sines;
            gData.Cosines = cosines;
        }

        protected override BaseElementAssembly  CreateModelMesh()
        {
            if( mData == null)
            {
                return null;
            }

            // Four leading node slots are not positioned here. They belong to element 0 and carry
            // the plot minimum and maximum in UpdateResultValues. Each of the ZDiv + 1 rows then
            // holds VarDiv + 1 nodes, the extra one being the seam column.
            int elemcount = (mData.VarDiv + 1) * (mData.ZDiv + 1) + 4;
            // One quad per cell between neighbouring rows and columns, plus element 0.
            int quadcount = mData.VarDiv * mData.ZDiv + 1;
            double zstep = mData.DepthStep;
            
            Vectors elenodes = new Vectors();
            elenodes.Count = elemcount;
            Vectors elenormals = new Vectors();
            elenormals.Count = elemcount;

            SurfaceElements elems = new SurfaceQuads();
            elems.Elements.Count = quadcount;

            UpdateGeometryData();

            int zDiv = mData.ZDiv;
            int phiDiv = mData.VarDiv;

            elems.Elements[0] = new int[] { 0, 1, 2, 3 };
            
            int count = 4;
            int celli = 1;

            double r = mData.ReferenceR;

            for( int zi = 0; zi <= zDiv; zi++)
            {
                // Rows go downward from z = 0, one depth step each.
                double z = -zi * zstep;
                for( int phii = 0; phii <= phiDiv; phii++)
                {
                    double x = r * gData.Cosines[phii];
                    double y = r * gData.Sines[phii];
                    // The normal points radially outward from the cylinder axis.
                    Vector3D nrm = new Vector3D(x, y, 0.0);
                    nrm.Normalize();
                    elenormals[count] = nrm;
                    elenodes[count] = new Vector3D(x, y, z);

                    // A quad is closed at each node that has a row above it and a column to its
                    // left. Example: VarDiv 4 gives rows of 5 nodes; at row 1, column 1 the node
                    // index is 4 + 5 + 1 = 10, and the quad is {4, 5, 10, 9}.
                    if (zi != 0 && phii != 0)
                    {
                        elems.Elements[celli] = new int[] 
                        {   count - phiDiv - 2, 
                            count - phiDiv - 1, 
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
            if( mData == null || elements == null)
            {
                return;
            }

            // The deformed assembly is rebuilt only when its sizes no longer match the base mesh.
            // It shares the element connectivity and normals but gets its own node list.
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
            int phiDiv = mData.VarDiv;

            double r = mData.ReferenceR;
            double tdepth = mData.ReferenceDepth;

            double depthrange = plotLimits.Length;
            double depthcenter = plotLimits.Minimum + 0.5 * plotLimits.Length;
            // Relief is relative to the value span, so a flat channel with zero span gets no
            // relief.
            double scale = depthrange != 0.0 ? mData.ReliefScale / depthrange : 0.0;

            int count = 4;

            for( int zi = 0; zi <= zDiv; zi++) 
            {
                // The row's first node gives the mesh z for the whole row, and the reference depth
                // minus that z is the log depth whose samples are read.
                double depth = elements.AssemblyNodes[count].X3;
                Depth d = new Depth(tdepth - depth);
                double[] values = GetDepthValues(d);
                for( int phii = 0; phii <= phiDiv; phii++)
                {
                    double y;
                    // The seam column reuses the first sample so the surface closes without a gap.
                    if( phii != phiDiv)
                    {
                        y = values[phii];
                    }
                    else
                    {
                        y = values[0];
                    }
                  
                    // The radial offset grows with the value's distance from the range centre.
                    // Example: r 0.1, ReliefScale 0.5 and limits 0 to 10 give a centre of 5 and a
                    // scale of 0.05. A value of 10 then gives an offset of 0.025 and a radius of
                    // 0.125, and a value of 0 gives a radius of 0.075.
                    double rr = r * (y - depthcenter) * scale;
                    double x = (r + rr) * gData.Cosines[phii];
                    double z = (r + rr) * gData.Sines[phii];
                    // The local named z holds the second, horizontal coordinate; the depth goes
                    // into the third.
                    deformed.AssemblyNodes[count] = new Vector3D(x, z, depth);
                    count++;
                }
            }
        }

        public Channel2DEvolventVisualModel3D(Channel2D s, BoreholeViewModel b) : base(s, b)
        {
        }
    }     
}
