/*
 * Exposes a BoreholeData as editable PropertyGrid properties for a 3D borehole view, and maps
 * stored fields to derived ones. BottomDepth is TopDepth plus ViewHeight, and the pipe outer
 * radius is PipeR plus PipeThikness. Each geometry setter clamps its input so that the view height
 * stays non-negative and inner radius ≤ outer radius ≤ borehole radius, then writes only the
 * underlying stored field. It then notifies itself and every derived property that moved, followed
 * by one of three coarse events. Colors, opacities and visibility flags live in this view model,
 * not in the data, and feed materials that are rebuilt on each read.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Media;
using System.Windows.Media.Media3D;

using TALBERO.Data;
using TALBERO.Base;
using TALBERO.WPF;

using HelixToolkit.Wpf;
using System.Windows;

namespace WLDUI
{
    using Point3D = System.Windows.Media.Media3D.Point3D;

    /// <summary>
    /// View model for BoreholeData (for displaying borehole model parameters using PropertyGrid component)
    /// </summary>
    [Name(typeof(WLDUIResource), "BoreholeModelName")]
    public class BoreholeViewModel : ViewModel<BoreholeData>
    {
        /// <summary>
        /// These are coarse notifications for the 3D scene, raised alongside the per-property ones:
        /// DepthRangeChanged only when TopDepth changes, DepthHeigthChanged when BottomDepth or
        /// ViewHeight changes, and RadiusChanged from any of the four radius setters.
        /// </summary>
        public event EventHandler DepthRangeChanged;
        public event EventHandler DepthHeigthChanged;
        public event EventHandler RadiusChanged;
        /// <summary>
        /// Each helper does nothing when no handler is attached, and otherwise sends this view
        /// model as sender with empty event arguments.
        /// </summary>
        private void RaiseDepthRangeChanged() { if (DepthRangeChanged != null) DepthRangeChanged(this, new EventArgs()); }
        private void RaiseDepthHeightChanged() { if (DepthHeigthChanged != null) DepthHeigthChanged(this, new EventArgs()); }
        private void RaiseRadiusChanged() { if (RadiusChanged != null) RadiusChanged(this, new EventArgs()); }
        /// <summary>
        /// Top borehole uncertainty depth
        /// </summary>
        [Name(typeof(WLDUIResource), "TopDepth"), CategoryProperty(typeof(WLDUIResource), "View3DCategory")]
        public double TopDepth
        {
            get { return data.TopDepth; }
            set
            {
                // The comparison is exact: re-assigning the current value raises neither property
                // notifications nor events.
                if (data.TopDepth != value)
                {
                    data.TopDepth = value;
                    RaisePropertyChanged(() => TopDepth);
                    // ViewHeight stays fixed, so the bottom moves with the top; with top 100 and
                    // height 20 the bottom is 120, and setting the top to 110 reports a bottom of
                    // 130.
                    RaisePropertyChanged(() => BottomDepth);
                    RaiseDepthRangeChanged();
                }
            }
        }
        /// <summary>
        /// Bottom borehole uncertainty depth
        /// </summary>
        [CategoryProperty(typeof(WLDUIResource), "View3DCategory"), Name(typeof(WLDUIResource), "BottomDepth")]
        public double BottomDepth
        {
            // The bottom is derived, not stored: the data holds only TopDepth and ViewHeight.
            get { return data.TopDepth + data.ViewHeight; }
            set
            {
                // A bottom above the top is clamped to the top, giving a zero height; with top
                // 100, setting the bottom to 90 yields bottom 100 and ViewHeight 0.
                if (value < TopDepth)
                    value = TopDepth;
                if (value != data.TopDepth + data.ViewHeight)
                {
                    // The bottom is stored as a height so TopDepth is untouched, which is why
                    // ViewHeight is notified and DepthRangeChanged is not raised.
                    data.ViewHeight = value - data.TopDepth;
                    RaisePropertyChanged(() => BottomDepth);
                    RaisePropertyChanged(() => ViewHeight);
                    RaiseDepthHeightChanged();
                }
            }
        }
        /// <summary>
        /// Borehole uncertainty view height
        /// </summary>
        [CategoryProperty(typeof(WLDUIResource), "View3DCategory"), Name(typeof(WLDUIResource), "ViewHeight")]
        public double ViewHeight
        {
            get { return data.ViewHeight; }
            set
            {
                // Negative heights are clamped to zero, which keeps BottomDepth no smaller than
                // TopDepth.
                if (value < 0) value = 0;

                if (value != data.ViewHeight)
                {
                    data.ViewHeight = value;
                    RaisePropertyChanged(() => ViewHeight);
                    RaisePropertyChanged(() => BottomDepth);
                    RaiseDepthHeightChanged();
                }
            }
        }

        /// <summary>
        /// Pipe inner radius
        /// </summary>
        [CategoryProperty(typeof(WLDUIResource), "View3DCategory"), Name(typeof(WLDUIResource), "PipeInR")]
        public double PipeInnerRadius
        {
            get { return data.PipeR; }
            set
            {
                if (value < 0)
                    value = 0;
                // The thickness is kept, so the inner radius may grow only until the outer radius
                // reaches the borehole wall; with borehole 10 and thickness 2, setting 9 stores 8
                // and the outer radius becomes 10, which is why the outer radius is notified too.
                if (value > BoreholeRadius - PipeThikness)
                    value = BoreholeRadius - PipeThikness;
                if (value != data.PipeR)
                {
                    data.PipeR = value;
                    RaisePropertyChanged(() => PipeInnerRadius);
                    RaisePropertyChanged(() => PipeOuterRadius);
                    RaiseRadiusChanged();
                }
            }
        }
        /// <summary>
        /// Pipe outer radius
        /// </summary>
        [CategoryProperty(typeof(WLDUIResource), "View3DCategory"), Name(typeof(WLDUIResource), "PipeOutR")]
        public double PipeOuterRadius
        {
            // The outer radius is derived from inner radius plus thickness; no outer radius is
            // stored.
            get { return data.PipeR + data.PipeThikness; }
            set
            {
                // The value is clamped between the current inner radius and the borehole radius,
                // so the resulting thickness is never negative.
                if (value < PipeInnerRadius)
                    value = PipeInnerRadius;
                if (value > BoreholeRadius)
                    value = BoreholeRadius;
                if (value != data.PipeR + data.PipeThikness)
                {
                    // Only the thickness is rewritten and the inner radius stays in place; with
                    // inner 3, setting the outer radius to 5 stores a thickness of 2.
                    data.PipeThikness = value - data.PipeR;
                    RaisePropertyChanged(() => PipeThikness);
                    RaisePropertyChanged(() => PipeOuterRadius);
                    RaiseRadiusChanged();
                }
            }
        }
        /// <summary>
        /// Pipe thikness
        /// </summary>
        [CategoryProperty(typeof(WLDUIResource), "View3DCategory"), Name(typeof(WLDUIResource), "PipeThikness")]
        public double PipeThikness
        {
            get { return data.PipeThikness; }
            set
            {
                if (value < 0)
                    value = 0;

                // The thickness is limited so the outer radius cannot pass the borehole wall; with
                // inner 6 and borehole 10, a request of 7 becomes 4.
                if (PipeInnerRadius + value > BoreholeRadius)
                    value = BoreholeRadius - PipeInnerRadius;

                if (value != data.PipeThikness)
                {
                    data.PipeThikness = value;
                    RaisePropertyChanged(() => PipeThikness);
                    RaisePropertyChanged(() => PipeOuterRadius);
                    RaiseRadiusChanged();
                }
            }
        }
        /// <summary>
        /// Borehole radius
        /// </summary>
        [CategoryProperty(typeof(WLDUIResource), "View3DCategory"), Name(typeof(WLDUIResource), "BoreholeR")]
        public double BoreholeRadius
        {
            get { return data.BoreholeR; }
            set
            {
                // This is a lower bound only: the borehole cannot shrink inside the pipe's outer
                // surface, and there is no upper bound. The pipe dimensions are untouched, so only
                // BoreholeRadius is notified.
                if (value < PipeOuterRadius)
                    value = PipeOuterRadius;
                if (value != data.BoreholeR)
                {
                    data.BoreholeR = value;
                    RaisePropertyChanged(() => BoreholeRadius);
                    RaiseRadiusChanged();
                }
            }
        }
        /// <summary>
        /// Pipe material
        /// </summary>
        public Material PipeFrontMaterial { get { return MaterialHelper.CreateMaterial(pipeColor, pipeOpacity); } }
        /// <summary>
        /// Like PipeFrontMaterial, this creates a new material on every read from the current color
        /// and opacity, so the color and opacity setters raise a change for the matching material
        /// and bound views fetch a fresh one.
        /// </summary>
        public Material BoreholeFrontMaterial { get { return MaterialHelper.CreateMaterial(boreholeColor, boreholeOpacity); } }
        /// <summary>
        /// Pipe color
        /// </summary>
        [Name(typeof(WLDUIResource), "PipeColor"), CategoryProperty(typeof(WLDUIResource), "VisualizationCategory")]
        public Color PipeColor
        {
            get
            {
                return pipeColor;
            }
            set
            {
                // Visual settings raise only property notifications, never the geometry events,
                // and they do not touch the wrapped data.
                if (value != pipeColor)
                {
                    pipeColor = value;
                    RaisePropertyChanged(() => PipeColor);
                    RaisePropertyChanged(() => PipeFrontMaterial);
                }
            }
        }
        /// <summary>
        /// Pipe material opacity
        /// </summary>
        [Name(typeof(WLDUIResource), "PipeOpacity"), CategoryProperty(typeof(WLDUIResource), "VisualizationCategory")]
        public double PipeOpacity
        {
            get
            {
                return pipeOpacity;
            }
            set
            {
                if (value != pipeOpacity)
                {
                    pipeOpacity = value;
                    RaisePropertyChanged(() => PipeOpacity);
                    RaisePropertyChanged(() => PipeFrontMaterial);
                }
            }
        }
        /// <summary>
        /// Pipe visibility flag
        /// </summary>
        [CategoryProperty(typeof(WLDUIResource), "VisualizationCategory"), Name(typeof(WLDUIResource), "PipeVisible")]
        public bool PipeVisible
        {
            get { return pipeVisible; }
            set
            {
                if (value != pipeVisible)
                {
                    pipeVisible = value;
                    RaisePropertyChanged(() => PipeVisible);
                }
            }
        }
        /// <summary>
        /// Borehole material color
        /// </summary>
        [Name(typeof(WLDUIResource), "BoreholeColor"), CategoryProperty(typeof(WLDUIResource), "VisualizationCategory")]
        public Color BoreholeColor
        {
            get
            {
                return boreholeColor;
            }
            set
            {
                if (value != boreholeColor)
                {
                    boreholeColor = value;
                    RaisePropertyChanged(() => BoreholeColor);
                    RaisePropertyChanged(() => BoreholeFrontMaterial);
                }
            }
        }
        /// <summary>
        /// Borehole material opacity
        /// </summary>
        [CategoryProperty(typeof(WLDUIResource), "VisualizationCategory"), Name(typeof(WLDUIResource), "BoreholeOpacity")]
        public double BoreholeOpacity
        {
            get
            {
                return boreholeOpacity;
            }
            set
            {
                if (value != boreholeOpacity)
                {
                    boreholeOpacity = value;
                    RaisePropertyChanged(() => BoreholeOpacity);
                    RaisePropertyChanged(() => BoreholeFrontMaterial);
                }
            }
        }
        /// <summary>
        /// Borehole visibility flag
        /// </summary>
        [CategoryProperty(typeof(WLDUIResource), "VisualizationCategory"), Name(typeof(WLDUIResource), "BoreholeVisible")]
        public bool BoreholeVisible
        {
            get { return boreholeVisible; }
            set
            {
                if (value != boreholeVisible)
                {
                    boreholeVisible = value;
                    RaisePropertyChanged(() => BoreholeVisible);
                }
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">BoreholeData object</param>
        public BoreholeViewModel(BoreholeData data) : base(data) { }
        /// <summary>
        /// Both visibility flags start false, so the pipe and the borehole stay hidden until they
        /// are set.
        /// </summary>
        protected bool pipeVisible, boreholeVisible;
        protected Color pipeColor = Colors.Gray, boreholeColor = Colors.Indigo;
        /// <summary>
        /// Opacities are passed to MaterialHelper.CreateMaterial as they are; the setters do not
        /// clamp them to any range.
        /// </summary>
        protected double pipeOpacity = 0.25, boreholeOpacity = 0.1;
    }
}
