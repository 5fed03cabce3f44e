/*
 * Holds mesh settings as public fields (ReferenceR, ReferenceDepth, DepthStep, VarDiv, ZDiv and
 * ReliefScale) with no logic of its own; callers set and read them directly.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.Charts.Axes;
using Microsoft.Research.DynamicDataDisplay.Common;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.Navigation;

namespace WLDUI 
{
    public class Mesh2DData
    {
      public double ReferenceR;
        public double ReferenceDepth;
      public double DepthStep;
      public int VarDiv;
      public int ZDiv;
        public double ReliefScale;
    }
}
