/*
 * Base for 3D surface views of a borehole log channel. It holds the mesh parameters, the
 * undeformed and deformed node assemblies and the per-node results, and keeps them in step with
 * the borehole view through its depth-range, depth-height and radius events. Subclasses define the
 * mesh layout, the relief displacement and how values are read at a depth. Setup order matters:
 * parameters are filled before the mesh is built, the result array is sized from the mesh, limits
 * are read before values are written, and relief is applied last.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

using TALBERO;
using TALBERO.Data;
using TALBERO.WPF;
using TALBERO.Base;
using HelixToolkit.Wpf;

using Mathematics;
using Mathematics.LA;

using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using FEM.Core;

namespace WLDUI
{
    [Name(typeof(WLDUIResource), "ChannelVisualModel3D")]
    public abstract class ChannelVisualModel3D : ScalarSurfaceResultVisualModel
    {   
        protected bool relief = true;
        protected double rscale = 0.5;

        /// <summary>
        /// Shared mesh parameters: column count, row count, depth step, reference depth, radius and
        /// relief scale. Subclasses read them when building and deforming the mesh.
        /// </summary>
        protected Mesh2DData mData;

        protected Channel source;
        protected BoreholeViewModel borehole;
        /// <summary>
        /// The undeformed mesh.
        /// </summary>
        protected BaseElementAssembly elements;
        /// <summary>
        /// Copy of elements with displaced node positions, filled by the subclass's
        /// DeformElementNodes.
        /// </summary>
        protected BaseElementAssembly deformed;

        protected ChannelVisualModel3D()
        {
        }

        public ChannelVisualModel3D(Channel s, BoreholeViewModel b)
        {
            source = s;
            borehole = b;
            ConnectToBorehole( b);

            linevisible = false;
            brushEnum = PalettBrush.HueStripes;

            mData = new Mesh2DData();
            // GetVarDivCount is an override called during base construction, so it can rely only
            // on state already set, such as source.
            mData.VarDiv = GetVarDivCount();

            // These steps must come before CreateModelMesh, which reads the radius, depth step and
            // row count from mData.
            UpdateRadiusParameters();
            UpdateDeformParameters();
            UpdateDepthParameters();

            elements = CreateModelMesh();
            // The result array is sized from the mesh's node count, so the mesh must exist first.
            // Limits are read next because UpdateResultValues writes them into the first four
            // results.
            data = CreateResultData();

            plotLimits = GetResultLimits();
            UpdateResultValues();
            UpdateCurrentData();

            UpdateElementColors();

            if (relief == true)
            {
                DeformElementNodes();
                UpdateElementMesh(deformed);
                ClearLines();
            }
        }

        void ConnectToBorehole( BoreholeViewModel b)
        {
            b.DepthRangeChanged += new EventHandler(OnDepthRangeChanged);
            b.DepthHeigthChanged += new EventHandler(OnDepthHeightChanged);
            b.RadiusChanged += new EventHandler(OnRadiusChanged);
        }

        public void DisconnectFromBorehole(BoreholeViewModel b)
        {
            // Removal works with fresh delegates because delegates compare equal when they wrap
            // the same method on the same instance.
            b.DepthRangeChanged -= new EventHandler(OnDepthRangeChanged);
            b.DepthHeigthChanged -= new EventHandler(OnDepthHeightChanged);
            b.RadiusChanged -= new EventHandler(OnRadiusChanged);
        }

        [Browsable(false)]
        public Channel Source
        {
            get { return source; }
        }

        [CategoryProperty(typeof(WLDUIResource), "VisualizationCategory")]
        [Name(typeof(WLDUIResource), "DataRelief")]
        public bool DataRelief
        {
            get { return relief; }
            set 
            {
                if( relief != value)
                {
                    relief = value;
                    // Turning relief on recomputes the displacement in case the data or scale
                    // changed while it was off. Turning it off shows the undeformed nodes again.
                    if( relief)
                    {
                        DeformElementNodes();
                        UpdateElementMesh(deformed);
                    }
                    else
                    {
                        UpdateElementMesh(elements);
                    }

                    // Any line overlay was built on the previous positions, so it is dropped and
                    // listeners are told to read LinePoints again.
                    ClearLines();
                    RaisePropertyChanged(() => LinePoints);

                    RaisePropertyChanged(() => DataRelief);
                }
            }
        }


        [CategoryProperty(typeof(WLDUIResource), "VisualizationCategory")]
        [Name(typeof(WLDUIResource), "ReliefScale")]
        public double ReliefScale
        {
            get { return rscale; }
            set
            {
                if (rscale != value)
                {
                    rscale = value;
                    // The new scale must reach mData before DeformElementNodes reads it.
                    UpdateDeformParameters();
                    if (relief == true)
                    {
                        DeformElementNodes();
                        UpdateElementMesh(deformed);
                    }

                    ClearLines();
                    RaisePropertyChanged(() => LinePoints);

                    RaisePropertyChanged(() => ReliefScale);
                }
            }
        }

        protected override Brush GetDefaultBrush()
        {
            Brush b = PalettBrushItemsSource.HueStripes;
 	        return b;
        }

        protected abstract BaseElementAssembly CreateModelMesh();
        protected abstract void DeformElementNodes();
        protected abstract int GetVarDivCount();
        protected abstract double[] GetDepthValues(Depth d);

        protected virtual void UpdateDepthParameters()
        {
            if (mData != null && borehole != null)
            {
                // Row z values are measured down from this top depth.
                mData.ReferenceDepth = borehole.TopDepth;

                mData.DepthStep = source.DepthSet.Step.Meter;
                // Rows follow the channel's depth step, with one row beyond the view height.
                // Example: ViewHeight 10 m and a step of 0.25 m give ZDiv 41, so rows run from z =
                // 0 to z = -10.25.
                mData.ZDiv = (int)(borehole.ViewHeight / source.DepthSet.Step.Meter) + 1;
            }
        }

        protected virtual void UpdateDeformParameters()
        {
            if( mData != null)
            {
                mData.ReliefScale = rscale;
            }
        }

        protected virtual void UpdateRadiusParameters()
        {
            if( mData != null && borehole != null)
            {
                // The surface sits 1% outside the pipe's outer radius.
                mData.ReferenceR = borehole.PipeOuterRadius * 1.01;
            }
        }

        protected virtual ScalarSurfaceResult CreateResultData()
        {
            if( source == null)
            {
                return null;
            }

            ScalarSurfaceResult r = new ScalarSurfaceResult();
            r.Name = source.Name;
            r.Elements = elements;
            // One result per assembly node, including the four leading slots.
            r.Result.Count = elements.AssemblyNodes.Count;
            return r;
        }

        protected virtual void UpdateResultValues()
        {
            if( mData == null || source == null || 
                elements == null || data == null)
            {
                return;
            }
              
            double tdepth = mData.ReferenceDepth;
            int zDiv = mData.ZDiv;
            int phiDiv = mData.VarDiv;
            ScalarSurfaceResult dat = data as ScalarSurfaceResult;

            // The first four results hold the minimum twice and the maximum twice, so the result
            // data always spans the full plot range.
            if (plotLimits != null)
            {
                dat.Result[0] = plotLimits.Minimum;
                dat.Result[1] = plotLimits.Minimum;
                dat.Result[2] = plotLimits.Maximum;
                dat.Result[3] = plotLimits.Maximum;
            }

            int i = 4;
            for( int zi = 0; zi <= zDiv; zi++)
            {
                // Each row's log depth is the reference depth minus its mesh z. Example: reference
                // 100 and z -0.5 read samples at 100.5.
                double depth = tdepth - elements.AssemblyNodes[i].X3;
                Depth d = new Depth(depth);
                double[] values = GetDepthValues(d);
                for( int phii = 0; phii <= phiDiv; phii++)
                {
                    // The last column is the seam and reuses the first sample.
                    if( phii == phiDiv)
                    {
                        dat.Result[i] = values[0];
                    }
                    else
                    {
                        dat.Result[i] = values[phii];
                    }
                    i++;
                }
            }

            data.Update();
        }

        protected virtual void UpdateElementMesh(BaseElementAssembly elems)
        {
            if( elems == null || elementmodels == null)
            {
                return;
            }

            int elemcount = elements.Count;
            int dispcount = elementmodels.Count;

            // Positions are pushed only when every element has a display model; otherwise the call
            // does nothing.
            if( dispcount != elemcount)
            { 
                return;
            }

            // Both assemblies share node ordering, so either one can supply the positions array.
            positions = ElementVisualModel.CreatePositions(elems.AssemblyNodes);
            for (int i = 0; i < dispcount; i++)
            {              
                // equal positions for deformed reference and current surface
                elementmodels[i].SetSharedData(positions, normals);
                elementmodels[i].Mesh.Positions = positions;
            }
        }

        protected virtual void OnDepthRangeChanged(object sender, EventArgs e)
        {
            // The mesh is kept and only the reference depth changes, so values, colours and relief
            // are re-read for the new depth window.
            UpdateDepthParameters();
            UpdateResultValues();

            colors = GetColorValues();
            UpdateElementColors();
            
            if (relief == true)
            {
                DeformElementNodes();
                UpdateElementMesh(deformed);
                ClearLines();
                RaisePropertyChanged(() => LinePoints);
            }
        }

        protected virtual void OnDepthHeightChanged(object sender, EventArgs e)
        {
            // A new view height changes the row count, so the geometry, mesh and result array are
            // rebuilt, and listeners are told about GeometryModel.
            FreeGeometry();

            UpdateDepthParameters();

            elements = CreateModelMesh();
            data = CreateResultData();
            UpdateResultValues();

            AssignBrush();
            colors = GetColorValues();
            UpdateElementColors();

            if (relief == true)
            {
                DeformElementNodes();
                UpdateElementMesh(deformed);
                ClearLines();
                RaisePropertyChanged(() => LinePoints);
            }
            RaisePropertyChanged(() => GeometryModel);
        }

        protected virtual void OnRadiusChanged(object sender, EventArgs e)
        {
            UpdateRadiusParameters();

            // The node count does not depend on the radius, so the existing result data keeps its
            // size and only the positions are rebuilt.
            elements = CreateModelMesh();
            if (relief == true)
            {
                DeformElementNodes();
                UpdateElementMesh(deformed);
            }
            else
            {
                UpdateElementMesh(elements);
            }

            ClearLines();
            RaisePropertyChanged(() => LinePoints);
        }

        protected virtual void ClearLines()
        {
            if (elementmodels != null)
            {
                int lim = (elementmodels as IList).Count;
                for (int i = 0; i < lim; i++)
                {
                    elementmodels[i].ClearLines();
                }
            }
            // Also drops the cached line points.
            linePoints = null;
        }
    }
}
