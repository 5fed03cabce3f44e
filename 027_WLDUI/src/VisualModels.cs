/*
 * Provides view models for 3D display of element results. A generic base wraps a data object, and
 * a visual layer adds a lazily built Model3D. An element-collection layer builds one child model
 * per element, groups them and applies a shared material and line settings. Result models color
 * the elements from per-node scalar values, normalized into texture coordinates for a palette
 * brush. Reading GeometryModel, ElementModels or LinePoints creates the models on first access,
 * and FreeGeometry drops them so the next read rebuilds them.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

using Mathematics;
using Mathematics.LA;
using TALBERO.Base;
using TALBERO.WPF;
using TALBERO.Data;
using HelixToolkit.Wpf;
using FEM.Core;

namespace WLDUI
{
    public abstract class ViewModel<T> : NotificationObject
    {
        protected T data;
        /// <summary>
        /// Data is read-only after construction, and ToString forwards to it.
        /// </summary>
        public T Data { get { return data; } }

        public ViewModel(T x)
        {
            data = x;
        }

        public override String ToString()
        {
            return data.ToString();
        }      
    }

    public abstract class VisualModel<T> : ViewModel<T>
    {
        /// <summary>
        /// Cache behind GeometryModel; null means the model is not built yet or has been freed.
        /// </summary>
        protected Model3D geometrymodel;

        public VisualModel(T data)
            : base(data)
        {
        }

        /// <summary>
        /// Maps the components X1, X2 and X3 to X, Y and Z.
        /// </summary>
        public static Point3D VectorToMediaPoint(Mathematics.LA.Vector3D v)
        {
            return new Point3D(v.X1, v.X2, v.X3);
        }
        public static System.Windows.Media.Media3D.Vector3D VectorToMediaVector(Mathematics.LA.Vector3D v)
        {
            return new System.Windows.Media.Media3D.Vector3D(v.X1, v.X2, v.X3);
        }

		// translate x,y, z indexes to an int 1, 2, 3 ==> should use this everywhere
		public static int Index(string label)
		{
			// Lowercase "x", "y" and "z" map to 1, 2 and 3. Any other label, uppercase included,
			// throws ArgumentException.
			switch (label)
			{
			case "x":
			return 1;
			case "y":
			return 2;
			case "z":
			return 3;
			}
		throw new ArgumentException("Index Label error " + label);
		}

		public static void ParseTensorLabel(string label, ref int index1, ref int index2)
		{
		// A valid label has exactly three characters with its first colon in the middle, such as
		// "x:z", which gives index1 = 1 and index2 = 3. Both single-letter parts must then pass
		// Index.
		int idx = label.IndexOf(':');   
		if (idx != 1 || label.Length != 3) {  
		throw new ArgumentException("Tensor label invalid " + label);
		}
		string label1 = label.Substring(0, 1);
		string label2 = label.Substring(2, 1);
		index1 = Index(label1);
		index2 = Index(label2);
		}


        protected abstract Model3D CreateGeometry();
        public virtual void FreeGeometry()
        {
            // Only the cached reference is dropped; GeometryModel builds a new model on its next
            // read.
            this.geometrymodel = null;
        }
        [Browsable(false)]
        public Model3D GeometryModel
        {
            get
            {
                if (geometrymodel == null)
                {
                    geometrymodel = CreateGeometry();
                }
                return geometrymodel;
            }
        }
    }

    /// <summary>
    /// Builds its geometry as a group of per-element models, keeping the element list, line points
    /// and material in step through lazy creation and FreeGeometry.
    /// </summary>
    public abstract class ElementCollectionVisualModel<T> : VisualModel<T>
    {
        protected double opacity = 1d;
        protected double linethickness = 1d;

        /// <summary>
        /// Vertex positions and normals shared by all element models; derived CreateElementModels
        /// fills them.
        /// </summary>
        protected Point3DCollection positions;
        protected Vector3DCollection normals;
        protected ObservableCollection<ElementVisualModel> elementmodels = null;
        /// <summary>
        /// One point collection per element, taken in element order from each element model's
        /// LinePoints.
        /// </summary>
        protected ObservableCollection<ObservableCollection<Point3D>> linePoints;
        // The brush used to fill the geometry.
        protected Brush colorbrush;
        // The color of the lines of the geometry.
        protected Color linecolor;

        // Determines wether lines are shown and not shown.
        protected bool linevisible = false;

        public ElementCollectionVisualModel(T data) : base(data)
        {
        }

        protected abstract void CreateElementModels();

        public override void FreeGeometry()
        {
            // Element geometries are freed and the element list dropped before the group itself,
            // so the next GeometryModel read rebuilds the element models as well.
            FreeElementGeometries();
            base.FreeGeometry();
        }
        protected virtual void FreeElementGeometries()
        {
            if (elementmodels != null)
            {
                int n = elementmodels.Count;
                for (int i = 0; i < n; i++)
                {
                    elementmodels[i].FreeGeometry();
                }
                elementmodels = null;
            }
        }

        [Browsable(false)]
        public abstract Brush ColorBrush { get; set; }

        protected virtual Brush GetDefaultBrush()
        {
            Brush cb = Brushes.Aqua;
            return cb;
        }

        protected virtual Color GetDefaultColor()
        {
            Color col = Colors.Black;
            return col;
        }

        protected virtual void AssignBrush()
        {
            // One material, built from ColorBrush at the current opacity, is shared by the front
            // and back faces of every element. Reading ElementModels here may build the element
            // models first.
            Material material = MaterialHelper.CreateMaterial(
            BrushHelper.ChangeOpacity(this.ColorBrush, this.opacity), 100,
            255, true);
            int n = ElementModels.Count;
            for (int i = 0; i < n; i++)
            {
                ElementModels[i].FrontMaterial = material;
                ElementModels[i].BackMaterial = material;
            }
        }

        protected virtual void CreateLinePoints()
        {
            linePoints = new ObservableCollection<ObservableCollection<Point3D>>();
            int n = elementmodels.Count;
            for (int i = 0; i < n; i++ )
            {
                linePoints.Add(elementmodels[i].LinePoints);
            }
        }

        [Browsable(false)]
        public ObservableCollection<ElementVisualModel> ElementModels
        {
            get
            {
                if (elementmodels == null)
                {
                    this.CreateElementModels();
                }
                return elementmodels;
            }
        }

        protected override Model3D CreateGeometry()
        {
            // Element models are built first if needed; if creation leaves the list null, an empty
            // group is returned.
            if (this.elementmodels == null)
            {
                this.CreateElementModels();
            }
            Model3DGroup model = new Model3DGroup();
            if (elementmodels != null)
            {
                int n = elementmodels.Count;
                for (int i = 0; i < n; i++)
                {
                    model.Children.Add(elementmodels[i].GeometryModel);
                }
            }
            return model;
        }

        [Browsable(false)]
        public ObservableCollection<ObservableCollection<Point3D>> LinePoints
        {
            get
            {
                if (this.elementmodels == null)
                {
                    this.CreateElementModels();
                }
                // The collection is rebuilt when it is missing or when its count differs from the
                // number of element models.
                if (this.linePoints == null || this.linePoints.Count!=this.elementmodels.Count)
                {
                    this.CreateLinePoints();
                }
                return linePoints;
            }
        }   
        #region Properties of visualization
        [CategoryProperty(typeof(WLDUIResource), "VisualizationCategory")]
        [Name(typeof(WLDUIResource), "Opacity")]
        public double Opacity
        {
            get
            {
                return opacity;
            }
            set
            {
                if (value != this.opacity)
                {
                    this.opacity = value;
                    // A new opacity rebuilds the shared material for every element at once.
                    AssignBrush();
                    RaisePropertyChanged(() => this.Opacity);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the lines of the elements are shown.
        /// </summary>
        [Name(typeof(WLDUIResource), "LineVisible")]
        [CategoryProperty(typeof(WLDUIResource), "VisualizationCategory")]
        public bool LineVisible
        {
            get
            {
                return this.linevisible;
            }
            set
            {
                if (value != this.linevisible)
                {
                    this.linevisible = value;
                    // Only the flag and its change notification are handled here; no geometry in
                    // this class reads it.
                    RaisePropertyChanged(() => this.LineVisible);
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the lines of the elements.
        /// </summary>
        [Name(typeof(WLDUIResource), "LineColor")]
        [CategoryProperty(typeof(WLDUIResource), "VisualizationCategory")]
        public Color LineColor
        {
            get
            {
                // A zero alpha, as in the default Color, counts as unset and is replaced by the
                // default black, so a fully transparent color is never returned.
                if (this.linecolor.A == 0)
                {
                    this.linecolor = GetDefaultColor();
                }
                return this.linecolor;
            }
            set
            {
                if (value != this.linecolor)
                {
                    this.linecolor = value;
                    RaisePropertyChanged(() => this.LineColor);
                }
            }
        }

        /// <summary>
        /// Gets or sets the thickness of the lines of the elements.
        /// </summary>
        [Name(typeof(WLDUIResource), "LineThickness")]
        [CategoryProperty(typeof(WLDUIResource), "VisualizationCategory")]
        public double LineThickness
        {
            get
            {
                return this.linethickness;
            }
            set
            {
                if (value != this.linethickness)
                {
                    this.linethickness = value;
                    RaisePropertyChanged(() => this.LineThickness);
                }
            }
        }
        #endregion
    }

    [Name(typeof(WLDUIResource), "ResultModel")] 
    public abstract class ResultVisualModel : ElementCollectionVisualModel<ElementResult>
    {
        /// <summary>
        /// Palette that ColorBrush is built from while no brush has been set directly.
        /// </summary>
        protected PalettBrush brushEnum = PalettBrush.Rainbow;
        protected ScalarLimits plotLimits;
        protected ColorValues colors;

        protected ResultVisualModel()
            : base(null)
        {
        }

       public ResultVisualModel(ElementResult data)
            : base(data)
        {
            // Limits are computed before colors because GetColorValues may normalize with
            // plotLimits; element colors are then pushed onto the meshes.
            this.UpdateCurrentData();
            this.UpdateElementColors();
        }

        protected abstract ScalarLimits GetResultLimits();
        protected abstract ColorValues GetColorValues();

        protected virtual void UpdateCurrentData()
        {
            this.plotLimits = GetResultLimits();
            this.colors = GetColorValues();
        }

        /// <summary>
        /// Gets the result limits for display.
        /// </summary>
        [Browsable(false)]
        public ScalarLimits PlotLimits
        {
            get
            {
                return this.plotLimits;
            }
        }

        [Browsable(false)]
        public double DisplayStep
        {
            get
            {
                // Example: a Length of 50 gives a step of 5.
                return this.PlotLimits.Length / 10d;
            }
        }

        [Name(typeof(WLDUIResource), "Name")]
        [CategoryProperty(typeof(WLDUIResource), "GeneralCategory")]
        public string Name
        {
            get
            {
                if (this.data == null)
                {
                    return "";
                }
                else
                {
                    return this.data.Name;
                }
            }
        }

        [Name(typeof(WLDUIResource), "Minimum")]
        [CategoryProperty(typeof(WLDUIResource), "GeneralCategory")]
        public double DisplayMinimum
        {
            get
            {
                return this.plotLimits.Minimum;
            }
        }

        [Name(typeof(WLDUIResource), "Maximum")]
        [CategoryProperty(typeof(WLDUIResource), "GeneralCategory")]
        public double DisplayMaximum
        {
            get
            {
                return this.plotLimits.Maximum;
            }
        }

        [Browsable(false)]
        public override Brush ColorBrush
        {
            get
            {
                if (this.colorbrush == null)
                {
                    // Built lazily from brushEnum, so the palette choice applies until a brush is
                    // assigned directly.
                    this.colorbrush = PalettBrushes.SelectPalettBrush(this.brushEnum);
                }
                return colorbrush;
            }
            set
            {
                if (this.colorbrush != value)
                {
                    this.colorbrush = value;
                    AssignBrush();
                    RaisePropertyChanged("ColorBrush");
                }
            }
        }


        /// <summary>
        /// Gets or sets the color scheme.
        /// </summary>
        [Name(typeof(WLDUIResource), "ColorScheme")]
        [CategoryProperty(typeof(WLDUIResource), "VisualizationCategory")]
        public PalettBrush BrushEnum
        {
            get
            {
                return this.brushEnum;
            }
            set
            {
                if (this.brushEnum != value)
                {
                    this.brushEnum = value;
                    Brush brush = PalettBrushes.SelectPalettBrush(this.brushEnum);
                    // Going through the ColorBrush setter rebuilds the material and raises that
                    // change as well.
                    this.ColorBrush = brush;
                    RaisePropertyChanged(() => this.BrushEnum);
                }
            }
        }

        protected override Brush GetDefaultBrush()
        {
            Brush brush = PalettBrushItemsSource.Rainbow;
            return brush;
        }

        protected virtual void UpdateElementColors()
        {
            if (this.colors == null)
            {
                return;
            }
            // One texture coordinate per assembly node. The element models are given the shared
            // node positions, so index i here pairs with node i.
            int n = this.data.Elements.AssemblyNodes.Count; // return nodes, 
            int m = this.ElementModels.Count;           // elements (subsurfaces)
            PointCollection points = new PointCollection(n);
            for (int i = 0; i < n; i++)
            {   
                double v = this.colors[i];
                // Each node's normalized value is used for both texture coordinates.
                points.Add(new System.Windows.Point(v, v));
            }
            if (points.CanFreeze)
            {
                // The same frozen collection is then assigned to every element mesh that exists.
                points.Freeze();
            }
            for (int i = 0; i < m; i++)
            {
                MeshGeometry3D msh = this.ElementModels[i].Mesh;
                if (msh != null)
                {
                    msh.TextureCoordinates = points;
                }
            }
        }
    }

    public abstract class SurfaceResultVisualModel<DT> : ResultVisualModel
    {
        protected SurfaceResultVisualModel()
            : base()
        {
        }

        public SurfaceResultVisualModel(BaseSurfaceResult<DT> data): base(data)
        {
        }

        protected override void CreateElementModels()
        {
            // Only data of type BaseSurfaceResult<DT> produces element models; for anything else
            // the list stays null.
            BaseSurfaceResult<DT> brdt = this.data as BaseSurfaceResult<DT>;
            if (brdt == null)
            {
                return;
            }
            // Positions and normals are built once for the whole assembly and handed to each
            // element model, so all elements share one vertex set.
            this.positions = ElementVisualModel.CreatePositions(
            data.Elements.AssemblyNodes);
            this.normals = ElementVisualModel.CreateNormals(
            data.Elements.AssemblyNormals);
            int n = brdt.Elements.Count;
            this.elementmodels = new ObservableCollection<ElementVisualModel>();
            for (int i = 0; i < n; i++)
            {
                ElementVisualModel m = ModelFactory.CreateElementModel(
                brdt.Elements[i]);
                m.SetSharedData(this.positions, this.normals);
                this.elementmodels.Add(m);
            }
            // Line points and the material are set up only after the full element list exists.
            this.CreateLinePoints();
            AssignBrush();
        }
    }

    /// <summary>
    /// Represents the visual model for display of results.
    /// </summary>
    [Name(typeof(WLDUIResource), "ScalarSurfaceResultModel")] 
    public class ScalarSurfaceResultVisualModel :
    SurfaceResultVisualModel<double>
    {
        protected ScalarSurfaceResultVisualModel()
            : base()
        {
        }

        /// <summary>
        /// Creates a new visual model for the visualization of a scalar
        /// surface result.
        /// </summary>
        /// <param name="data">The data of the ScalarSurfaceResultVisualModel
        /// to show.</param>
        public ScalarSurfaceResultVisualModel(ScalarSurfaceResult data)
            : base(data)
        {
        }

        protected override ScalarLimits GetResultLimits()
        {
            // Without data, a default ScalarLimits is returned.
            if (this.data != null)
                return (data as ScalarSurfaceResult).Limits as ScalarLimits;
                 else 
                return new ScalarLimits();
         }

    protected override ColorValues GetColorValues()
    {
        if (this.data == null)
        {
           return null;
        }
        ColorValues colors = new ColorValues();
        int count = this.data.Elements.AssemblyNodes.Count;
        colors.Count = count;
        ScalarSurfaceResult scrdata = this.data as ScalarSurfaceResult;
        for (int i = 0; i < count; i++)
        {
                // Each node value is shifted by Minimum and divided by the limits' Length; with
                // Minimum 10 and Length 20, a value of 25 becomes 0.75. A zero Length gives
                // infinite or NaN values under double division.
                colors[i] = (scrdata.Result[i] - this.plotLimits.Minimum) /
                this.plotLimits.Length;
        }
        return colors;
    }
}
}
