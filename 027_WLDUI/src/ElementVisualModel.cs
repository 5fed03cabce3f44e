namespace WLDUI
{
    using FEM.Core;
    using HelixToolkit.Wpf;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Media3D;
    using TALBERO.WPF;

    /// <summary>
    /// Визуальная модель элементов
    /// </summary>
    public abstract class ElementVisualModel : VisualModel<BaseElements>
    {
        /// <summary>
        /// Координаты
        /// </summary>
        protected Point3DCollection positions;

        /// <summary>
        /// Нормали в вершинах
        /// </summary>
        protected Vector3DCollection normals;

        /// <summary>
        /// Точки линий границ элементов
        /// </summary>
        protected ObservableCollection<Point3D> linePositions;

        /// <summary>
        /// Создать коллекцию точек линий границ элементов
        /// </summary>
        /// <returns>Коллекция точек линий</returns>
        protected abstract ObservableCollection<Point3D> CreateLinePoints();

        /// <summary>
        /// Создать материал лицевой стороны по умолчанию
        /// </summary>
        /// <returns>Материал</returns>
        protected abstract Material DefaultFrontMaterial();

        /// <summary>
        /// Создать материал задней стороны по умолчанию
        /// </summary>
        /// <returns>Материал</returns>
        protected abstract Material DefaultBackMaterial();

        /// <summary>
        /// Создать коллекцию координат
        /// </summary>
        /// <param name="data">Координаты в глобальных декартовых осях</param>
        /// <returns>Коллекция координат</returns>
        public static Point3DCollection CreatePositions(Vectors data)
        {
            // A null source yields an empty, unfrozen collection rather than null, so callers can
            // always assign the result to a mesh.
            if (data == null)
            {
                return new Point3DCollection();
            }

            int count = data.Count;
            Point3DCollection positions = new Point3DCollection(count);
            for (int i = 0; i < count; i++)
            {
                positions.Add(VectorToMediaPoint(data[i]));
            }

            // Freezing makes the collection read-only and lets it be shared across threads and
            // across several meshes; the same frozen positions are handed to every element model
            // of an assembly.
            if (positions.CanFreeze)
            {
                positions.Freeze();
            }

            return positions;
        }

        /// <summary>
        /// Создать коллекцию нормалей
        /// </summary>
        /// <param name="data">Нормали в глобальных декартовых осях</param>
        /// <returns>Коллекция нормалей</returns>
        public static Vector3DCollection CreateNormals(Vectors data)
        {
            // As with positions, null input gives an empty collection, never null.
            if (data == null)
            {
                return new Vector3DCollection();
            }

            int count = data.Count;
            Vector3DCollection normals = new Vector3DCollection(count);
            for (int i = 0; i < count; i++)
            {
                normals.Add(VectorToMediaVector(data[i]));
            }

            // Frozen normals can be shared by every element model that receives them through
            // SetSharedData.
            if (normals.CanFreeze)
            {
                normals.Freeze();
            }

            return normals;
        }

        /// <summary>
        /// Уничтожить линии границ элементов
        /// </summary>
        public virtual void ClearLines()
        {
            // The next read of LinePoints rebuilds the outline from the current data and
            // positions.
            linePositions = null;
        }

        /// <summary>
        /// Отображаемый меш
        /// </summary>
        [Browsable(false)]
        public MeshGeometry3D Mesh
        {
            get
            {
                // Geometry is null until the base model has built a GeometryModel3D, so Mesh is
                // null before that as well.
                GeometryModel3D g = Geometry;
                if (g == null)
                {
                    return null;
                }

                return g.Geometry as MeshGeometry3D;
            }
        }

        /// <summary>
        /// Накладное отображение для реализации интерфейса однотипности
        /// </summary>
        [Browsable(false)]
        public GeometryModel3D Geometry
        {
            get
            {
                GeometryModel3D g = this.GeometryModel as GeometryModel3D;
                return g;
            }
        }

        /// <summary>
        /// Точки линий границ элементов
        /// </summary>
        public ObservableCollection<Point3D> LinePoints
        {
            get
            {
                // Built lazily on first read and cached until ClearLines; a null result from
                // CreateLinePoints is not cached and is rebuilt on every read.
                if (linePositions == null)
                {
                     linePositions = CreateLinePoints();
                }

                return linePositions;
            }
        }

        /// <summary>
        /// Конструктор модели
        /// </summary>
        /// <param name="data">Данные</param>
        public ElementVisualModel(BaseElements data)
            : base(data)
        {
        }


        /// <summary>
        /// Конструктор модели
        /// </summary>
        /// <param name="data">Данные</param>
        /// <param name="positions">Координаты</param>
        /// <param name="normals">Нормали</param>
        public ElementVisualModel(BaseElements data, Point3DCollection positions, Vector3DCollection normals)
            : base(data)
        {
            // Shared collections set here take precedence over building positions and normals from
            // the element data when the geometry is created.
            SetSharedData(positions, normals);
        }

        /// <summary>
        /// Установить разделяемые данные
        /// </summary>
        /// <param name="positions">Координаты</param>
        /// <param name="normals">Нормали</param>
        public void SetSharedData(Point3DCollection positions, Vector3DCollection normals)
        {
            // Stored by reference; every model given the same collections shares them.
            this.positions = positions;
            this.normals = normals;
        }

        /// <summary>
        /// Материал лицевой стороны
        /// </summary>
        public Material FrontMaterial
        {
            get
            {
                // Before the geometry exists the material cannot be stored, so the setter silently
                // drops the value.
                if (Geometry == null)
                {
                    return null;
                }

                return Geometry.Material;
            }

            set
            {
                if (Geometry == null)
                {
                    return;
                }

                // Assigning only on change avoids a needless change notification and re-render of
                // the 3D model.
                if (Geometry.Material != value)
                {
                    Geometry.Material = value;
                }
            }
        }

        /// <summary>
        /// Материал задней стороны
        /// </summary>
        public Material BackMaterial
        {
            get
            {
                if (Geometry == null)
                {
                    return null;
                }

                return Geometry.BackMaterial;
            }

            set
            {
                // Same rule as FrontMaterial: the value is dropped while there is no geometry.
                if (Geometry == null)
                {
                    return;
                }

                if (Geometry.BackMaterial != value)
                {
                    Geometry.BackMaterial = value;
                }
            }
        }
    }
}
