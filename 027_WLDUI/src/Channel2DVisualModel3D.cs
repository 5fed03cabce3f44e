/*
 * Supplies the data access that the channel surfaces need for a two-dimensional channel. It
 * provides the samples at a depth and uses the number of samples per depth as the mesh column
 * count. The colour range comes from the minimum and maximum over the whole value set.
 */
using System.Windows;
using System.Windows.Media.Media3D;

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
    [Name(typeof(WLDUIResource), "Channel2DVisualModel3D")]
    public abstract class Channel2DVisualModel3D : ChannelVisualModel3D
    {
        protected override Double[] GetDepthValues(Depth d)
        {
            double[] v = (source as Channel2D).GetNearestValuesAtDepth(d);
            return v;
        }

        protected override int GetVarDivCount()
        {
            // This count sets VarDiv in the base constructor, before any mesh is built.
            return (source as Channel2D).ValueSet.SampleCount;
        }

        protected override ScalarLimits GetResultLimits()
        {
            if( source != null)
            {
                double minv = (source as Channel2D).ValueSet.ComputeMinimum();
                double maxv = (source as Channel2D).ValueSet.ComputeMaximum();
                ScalarLimits lim = new ScalarLimits(minv, maxv);
                return lim;
            }
            // Without a source, the limits keep their default construction.
            return (new ScalarLimits());
        }

        public Channel2DVisualModel3D(Channel2D s, BoreholeViewModel b) : base(s, b)
        {
        }
    }     
}
