/*
 * Colors a surface result of 3D tensors by one chosen tensor component. The Label setter picks the
 * component indices, then refreshes the current data and element colors and announces the changed
 * display limits. GetResultLimits and GetColorValues then read only that component of the stored
 * limits and of each node's result.
 */
using TALBERO.WPF;
using TALBERO.Base;
using FEM.Core;

namespace WLDUI
{
    [Name(typeof(WLDUIResource), "TensorSurfaceResultModel")]
    public class TensorSurfaceResultVisualModel : SurfaceResultVisualModel<Mathematics.LA.Tensor3D>
    {
        /// <summary>
        /// Row and column of the component shown; the Label setter keeps them and label in step.
        /// </summary>
        protected int index1 = 1, index2 = 1;
        protected string label = "x:x";
        protected TensorSurfaceResultVisualModel()
            : base()
        {
        }
        public TensorSurfaceResultVisualModel(TensorSurfaceResult data)
            : base(data)
        {
        }

        [CategoryProperty(typeof(WLDUIResource), "VisualizationCategory")]
        [Name(typeof(WLDUIResource), "Label")]
        public string Label
        {
            get
            {
                return label;
            }
            set
            {
                if (label != value)
                {
                    // The indices are taken from the new text before anything is recomputed, since
                    // the updates below read them.
                    ParseTensorLabel(value, ref index1, ref index2);
                    label = value;
                    UpdateCurrentData();
                    UpdateElementColors();
                    RaisePropertyChanged("Label");
                    RaisePropertyChanged("DisplayMinimum");
                    RaisePropertyChanged("DisplayMaximum");
                    RaisePropertyChanged("DisplayStep");
                }
            }
        }
        protected override ScalarLimits GetResultLimits()
        {
            if (data != null)
            {
                TensorLimits limits = (data as TensorSurfaceResult).Limits as TensorLimits;
                var min = limits.Minimum;
                // Both limits come from the same component of the minimum and maximum tensors;
                // with no data the default limits are used.
                return new ScalarLimits(min[index1, index2], limits.Maximum[index1, index2]);
            }
            return new ScalarLimits();
        }

        protected override ColorValues GetColorValues()
        {
            if (data == null)
            {
                return null;
            }
            ColorValues colors = new ColorValues();
            int n = data.Elements.AssemblyNodes.Count;
            colors.Count = n;
            var sdata = data as TensorSurfaceResult;
            for (int i = 0; i < n; i++)
            {
                // Each node's component is scaled to the plot limits. With a minimum of -2 and a
                // length of 4, a value of 0 gives 0.5, the minimum gives 0 and the maximum gives
                // 1.
                colors[i] = (sdata.Result[i][index1, index2] - plotLimits.Minimum) / plotLimits.Length;
            }
            return colors;
        }
    }
}
