/*
 * Builds plot data for well-log channels and keeps the chart elements in step with the channel.
 * The base constructor stores the channel and calls the subclass's RecreateData. It then listens
 * to the pen and to the channel's Disposed and PropertyChanged events. A channel name change is
 * re-raised as Name, and channel disposal disposes this model. A subclass fills a
 * CompositeDataSource in RecreateData, and RecreateView turns that source into line graphs on a
 * Plotter2D, kept in views. Disposing removes those graphs from their plotters and raises
 * Disposed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using System.Windows.Media;
using System.Windows;
using TALBERO.Base;
using TALBERO.Data;
using Range = TALBERO.Base.Range;

namespace WLDUI
{
    /// <summary>
    /// RecreateData is called from this base constructor, before any derived constructor body runs,
    /// so overrides must not depend on work done there.
    /// </summary>
    public abstract class ItemViewModel : NotificationObject, INotifyDisposed
    {
        #region Fields
        protected Channel channel;
        protected List<PlotterElement> views;
        private bool dataRangeComputed = false;
        private double horizontalScale = 1.0;
        private Range? dataRange = null;
        private Pen pen = null;
        #endregion

        public ItemViewModel(Channel channel)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }
            this.channel = channel;
            // Data is built before any handler is attached, while HorizontalScale still holds its
            // starting value of 1.0.
            RecreateData();
            // Reading Pen here creates the default black pen of thickness 1.0, so the Changed
            // subscription always has a pen to attach to.
            AssignVisualEventHandlers();
            AssignChannelEventHandlers(channel);
        }

        #region Event Handlers
        private void AssignChannelEventHandlers(Channel aChannel)
        {
            aChannel.Disposed += new EventHandler(OnChannelDeleted);
            aChannel.PropertyChanged += new PropertyChangedEventHandler(OnChannelPropertyChanged);
        }

        private void AssignVisualEventHandlers()
        {
            Pen.Changed += new EventHandler(OnPenChanged);
        }

        private void OnChannelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnChannelPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Subclasses override this to react to further channel properties; here only a name change
        /// is forwarded, as Name.
        /// </summary>
        protected virtual void OnChannelPropertyChanged(string propertyName)
        {
            if (propertyName == PropertyExpression.GetName(() => channel.Name))
            {
                RaisePropertyChanged(() => Name);
            }
        }

        private void OnPenChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => Pen);
        }

        private void OnChannelDeleted(object sender, EventArgs e)
        {
            // Deleting the channel also removes this model's graphs from their plotters.
            Dispose();
        }
        #endregion

        #region Abstract Methods
        protected abstract void RecreateData();
        public abstract void RecreateView(Plotter2D plotter);
        #endregion

        #region Public Properties
        /// <summary>
        /// Only positive values that differ from the current one are stored; zero, negatives and
        /// repeats are ignored. A change raises a notification but does not rebuild the points,
        /// which were scaled when RecreateData ran.
        /// </summary>
        public double HorizontalScale
        {
            get
            {
                return horizontalScale;
            }
            set
            {
                if (horizontalScale != value && value > 0)
                {
                    horizontalScale = value;
                    RaisePropertyChanged(() => HorizontalScale);
                }
            }
        }

        /// <summary>
        /// Computed on first read and cached from then on, even when the result is null, so later
        /// changes to the channel's values are not picked up.
        /// </summary>
        public virtual Range? DataRange
        {
            get
            {
                if (!dataRangeComputed)
                {
                    ComputeDataRange();
                }
                return dataRange;
            }
        }

        private void ComputeDataRange()
        {
            // The flag is set before the work, so a null result is cached as well and is not
            // retried.
            dataRangeComputed = true;
            double minValue = channel.ComputeMinimumValue();
            // A NaN minimum or maximum means there is no usable range, reported as null; values
            // running from 2 to 7 give the range 2 to 7.
            if (double.IsNaN(minValue))
            {
                dataRange = null;
                return;
            }
            double maxValue = channel.ComputeMaximumValue();
            if (double.IsNaN(maxValue))
            {
                dataRange = null;
                return;
            }

            dataRange = new Range(minValue, maxValue);
        }

        public string Name
        {
            get
            {
                if (channel != null)
                {
                    return channel.Name;
                }
                return "";
            }
        }

        public Pen Pen
        {
            get
            {
                if (pen == null)
                {
                    pen = new Pen(Brushes.Black, 1.0);
                }
                return pen;
            }
            set
            {
                if (value != null && !pen.Equals(value))
                {
                    // The handler moves from the old pen to the new one, so later edits to the new
                    // pen are raised as Pen changes and the old pen no longer reaches this model.
                    if (pen != null)
                    {
                        pen.Changed -= new EventHandler(OnPenChanged);
                    }
                    pen = value;
                    pen.Changed += new EventHandler(OnPenChanged);
                    RaisePropertyChanged(() => Pen);
                }
            }
        }

        public List<PlotterElement> Views
        {
            get
            {
                return views;
            }
        }
        #endregion

        #region IDisposable
        private bool disposed = false;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Only the first call does the work. The finalizer path skips removing views and
            // raising Disposed, since other managed objects may already be gone then.
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (views != null)
                    {
                        int n = views.Count;
                        for (int i = 0; i < n; i++)
                        {
                            // Views never added to a plotter, or already taken off one, have no
                            // Plotter and are skipped.
                            if (views[i] != null && views[i].Plotter != null)
                            {
                                views[i].Plotter.Children.Remove(views[i]);
                            }
                        }
                        // After disposal Views returns null.
                        views = null;
                    }
                    if (Disposed != null)
                    {
                        Disposed(this, new EventArgs());
                    }
                }
            }
            disposed = true;
        }

        ~ItemViewModel()
        {
            Dispose(false);
        }
        #endregion
        #region INotifyDispose
        public event EventHandler Disposed;
        #endregion
    }

    /// <summary>
    /// Plots one value per depth as a curve that breaks wherever a value is missing.
    /// </summary>
    public class Item1DViewModel : ItemViewModel
    {
        private CompositeDataSource source = null;

        protected override void RecreateData()
        {
            int n = channel.DepthCount;
            // The constructor accepts only a Curve, so this cast yields the same channel.
            Curve curve = channel as Curve;
            source = new CompositeDataSource();
            ObservableCollection<Point> pPoints = new ObservableCollection<Point>();
            int length1 = n - 1;
            for (int i = 0; i < n; i++)
            {
                // Depth is negated so deeper samples sit lower once SwapTransform puts the first
                // coordinate on the vertical axis.
                double d = -curve.DepthSet[i].Meter;
                double v = curve.ValueSet[i];
                // A NaN closes the current segment without adding a point. The last sample adds
                // itself first when it is a number, then closes the segment. Values 1, NaN, 2, 3
                // give two parts: one point at the first depth, then points at the third and
                // fourth depths.
                if (double.IsNaN(v) || i == length1)
                {
                    if (i == length1 && !double.IsNaN(v))
                    {
                        double scaledV = v * HorizontalScale;
                        Point pScaled = new Point(d, scaledV);
                        pPoints.Add(pScaled);
                    }
                    // Runs with no points, such as two NaNs in a row, add no part.
                    if (pPoints.Count > 0)
                    {
                        source.AddDataPart(DataSourceExtensions.AsDataSource(pPoints));
                    }
                    pPoints = new ObservableCollection<Point>();
                }
                else
                {
                    double scaledV = v * HorizontalScale;
                    Point pScaled = new Point(d, scaledV);
                    pPoints.Add(pScaled);
                }
            }

        }

        public override void RecreateView(Plotter2D plotter)
        {
            // All segments go into a single line graph drawn with the pen's thickness.
            LineGraph lineGraph = plotter.AddLineGraph(Source, Pen.Thickness, Name);
            lineGraph.DataTransform = new SwapTransform();
            views = new List<PlotterElement>();
            views.Add(lineGraph);
        }

        public Curve Channel
        {
            get
            {
                return channel as Curve;
            }
        }

        public CompositeDataSource Source
        {
            get
            {
                return source;
            }
        }

        public Item1DViewModel(Curve channel)
            : base(channel)
        {
        }
    }

    /// <summary>
    /// Draws a 2D channel as a set of traces, one per chosen depth, each drawn around its own depth
    /// baseline.
    /// </summary>
    public class Item2DViewModel : ItemViewModel
    {
        private CompositeDataSource source = null;
        protected override void RecreateData()
        {
            int numberOfLineGraph = 10;
            int n = channel.DepthCount;

            // Up to ten evenly spaced depths plus the last one are chosen. With 25 depths the step
            // is 2, giving indices 0, 2, 4 up to 18, then 24, which is eleven traces. With 15
            // depths the step is 1 and all 15 are used. With none, nothing is drawn.
            int step = n / numberOfLineGraph;
            int[] indices;
            int i;
            if (step <= 1)
            {
                numberOfLineGraph = n;
                indices = new int[numberOfLineGraph];
                for (i = 0; i < numberOfLineGraph; i++)
                {
                    indices[i] = i;
                }
            }
            else
            {
                numberOfLineGraph++;
                indices = new int[numberOfLineGraph];
                indices[0] = 0;
                indices[numberOfLineGraph - 1] = n - 1;
                int j;
                for (j = 1; j < numberOfLineGraph - 1; j++)
                {
                    indices[j] = j * step;
                }
            }
           
            Channel2D curve = this.channel as Channel2D;
            // Without a range, 0 to 1 is assumed, which gives a factor of 2.
            Range range = this.DataRange ?? new Range(0, 1);
            // Twice the largest magnitude, so a sample moves its trace at most half of its depth
            // slot; for a range of -3 to 5 the factor is 10, and a sample of 5 shifts the trace by
            // half of m_hMax.
            double factor = 2 * Math.Max(Math.Abs(range.Start),Math.Abs(range.End));
            if (factor == 0)
            {
                factor = 1;
            }
            
            // Each trace gets an equal share of the channel's depth interval.
            double m_hMax = curve.DepthInterval.Length.Meter / numberOfLineGraph;
            double m_maxValue = factor;
            double dx_dy = m_hMax / m_maxValue;
            int sampleCount = curve.SampleCount;
            source = new CompositeDataSource();
            int p;
            for (p = 0; p < numberOfLineGraph; p++)
            {
                int j = indices[p];
                double d = -curve.DepthSet[j].Meter;
                ObservableCollection<Point> pPoints = new ObservableCollection<Point>();
                double[] samples = curve.GetSamples(j);
                int k;
                for (k = 0; k < sampleCount; k++)
                {
                    // A single NaN replaces the whole trace with a flat line at the baseline
                    // depth, with one point per sample index.
                    if (double.IsNaN(samples[k]))
                    {
                        pPoints = new ObservableCollection<Point>(new Point[sampleCount]);
                        int x;
                        for (x = 0; x < sampleCount; x++)
                        {
                            pPoints[x] = new Point(x, d);
                        }
                        break;
                    }
                    double v = samples[k] * dx_dy;
                    double scaledV = d + v;
                    // x is the sample index and y is the depth baseline plus the scaled sample.
                    Point pScaled = new Point(k, scaledV);
                    pPoints.Add(pScaled);
                }
                source.AddDataPart(DataSourceExtensions.AsDataSource(pPoints));
                
            }
        }

        public override void RecreateView(Plotter2D plotter)
        {
            views = new List<PlotterElement>();
            // One random color is picked per call and shared by every trace of this item.
            Color c = ColorHelper.CreateRandomHsbColor();
            foreach(var ds in Source.DataParts)
            {
                // No swap transform is set here, because these points already carry depth in their
                // second coordinate.
                LineGraph lineGraph= plotter.AddLineGraph(ds, c, 1, Name);
                views.Add(lineGraph);
            }
        }

        public Channel2D Channel
        {
            get
            {
                return channel as Channel2D;
            }
        }

        public CompositeDataSource Source
        {
            get
            {
                return source;
            }
        }

        public Item2DViewModel(Channel2D channel)
            : base(channel)
        {
        }
    }
}
