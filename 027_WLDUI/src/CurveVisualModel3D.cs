/*
 * Base for channel surfaces driven by a Curve. It takes the colour and relief range from the
 * minimum and maximum of the curve's whole value set. The mesh, relief and value lookup are left
 * to subclasses.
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

using FEM.Core;


namespace WLDUI
{
    [Name(typeof(WLDUIResource), "CurveVisualModel3D")]
    public abstract class CurveVisualModel3D : ChannelVisualModel3D
    {
        protected override ScalarLimits GetResultLimits()
        {
            if( source != null)
            {
                double minv = (source as Curve).ValueSet.ComputeMinimum();
                double maxv = (source as Curve).ValueSet.ComputeMaximum();
                ScalarLimits lim = new ScalarLimits(minv, maxv);
                return lim;
            }
            // Without a source, the limits keep their default construction.
            return (new ScalarLimits());
        }

        public CurveVisualModel3D(Curve s, BoreholeViewModel b) : base(s, b)
        {
        }
    }
}
