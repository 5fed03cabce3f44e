/*
 * Turns surface finite elements with three or four vertices into a WPF mesh and into a list of
 * edge segments. The static builders take element connectivity plus point and normal collections,
 * which are either shared with an assembly or built from the element's own nodes. CreateGeometry
 * picks between those two sources and then applies semi-transparent default front and back
 * materials. Triangle winding is chosen per element so that the rendered front face agrees with
 * the stored node normal, and edge points come out in pairs, one pair per segment.
 */
namespace WLDUI
{
    using FEM.Core;
    using HelixToolkit.Wpf;
    using Mathematics.LA;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Media;
    using System.Windows.Media.Media3D;
    using Vector3D = Mathematics.LA.Vector3D;

    /// <summary>
    /// Данные поверхностных элементов
    /// </summary>
    public class SurfaceElementVisualModel : ElementVisualModel
    {
        /// <summary>
        /// Создать визуальное представление сетки
        /// </summary>
        /// <param name="data">Данные</param>
        /// <param name="positions">Координаты</param>
        /// <param name="normals">Нормали</param>
        /// <returns>Проекция элементов</returns>
        public static GeometryModel3D CreateSurfaceElementGeometry(BaseElements data, Point3DCollection positions, Vector3DCollection normals)
        {
            // This model is returned without a mesh when connectivity, nodes or normals are
            // missing, so callers still get a non-null model to put materials on.
            GeometryModel3D geometry = new GeometryModel3D();

            if (data.Elements == null
              || data.Nodes == null
              || data.Normals == null)
            {
                return geometry;
            }

            // The triangle indices added below point into the position and normal collections
            // assigned here, so element vertex numbers must be valid indices into them.
            MeshGeometry3D mesh = new MeshGeometry3D();

            //**********************************************************************
            //Установка координат
            mesh.Positions = positions;

            //Установка нормалей
            mesh.Normals = normals;
            //**********************************************************************

            int count = data.Elements.Count;
            // Any vertex count other than 3 or 4 adds no triangles and leaves an empty mesh.
            int vcount = data.Elements.VertexCount;

            if (vcount == 3)
            {
                //Если элемент ориентирован против нормали в узле, то
                //меняем порядок обхода вершин, с тем, чтобы не
                //выворачивать его наизнанку
                for (int i = 0; i < count; i++)
                {
                    int ind0 = data.Elements[i][0];
                    int ind1 = data.Elements[i][1];
                    int ind2 = data.Elements[i][2];

                    Vector3D v0 = data.Nodes[ind0];
                    Vector3D v1 = data.Nodes[ind1];
                    Vector3D v2 = data.Nodes[ind2];

                    // v01 is the product of the edges v0→v1 and v0→v2, and its dot with the normal
                    // at the first vertex tells whether the stored order faces along that normal.
                    // WPF treats counter-clockwise triangles as front faces, so a negative dot
                    // swaps vertices 1 and 2, while a zero dot keeps the stored order.
                    Vector3D v01 = (v1 - v0) * (v2 - v0);
                    Vector3D n = data.Normals[ind0];
                    double dot = Vector3D.Dot(v01, n);
                    if (dot < 0)
                    {
                        mesh.TriangleIndices.Add(data.Elements[i][0]);
                        mesh.TriangleIndices.Add(data.Elements[i][2]);
                        mesh.TriangleIndices.Add(data.Elements[i][1]);
                    }
                    else
                    {
                        mesh.TriangleIndices.Add(data.Elements[i][0]);
                        mesh.TriangleIndices.Add(data.Elements[i][1]);
                        mesh.TriangleIndices.Add(data.Elements[i][2]);
                    }
                }
            }
            else if (vcount == 4)
            {
                //Если элемент ориентирован против нормали в узле, то
                //меняем порядок обхода вершин, с тем, чтобы не
                //выворачивать его наизнанку
                for (int i = 0; i < count; i++)
                {
                    int ind0 = data.Elements[i][0];
                    int ind1 = data.Elements[i][1];
                    int ind2 = data.Elements[i][2];

                    Vector3D v0 = data.Nodes[ind0];
                    Vector3D v1 = data.Nodes[ind1];
                    Vector3D v2 = data.Nodes[ind2];

                    // The whole quad's orientation is judged from its first three vertices and the
                    // normal at vertex 0 only.
                    Vector3D v01 = (v1 - v0) * (v2 - v0);
                    Vector3D n = data.Normals[ind0];
                    double dot = Vector3D.Dot(v01, n);

                    // Flipped split: triangles (0,3,1) and (1,3,2), the same two halves as in the
                    // other branch with reversed winding.
                    if (dot < 0)
                    {
                        mesh.TriangleIndices.Add(data.Elements[i][0]);
                        mesh.TriangleIndices.Add(data.Elements[i][3]);
                        mesh.TriangleIndices.Add(data.Elements[i][1]);
                        mesh.TriangleIndices.Add(data.Elements[i][1]);
                        mesh.TriangleIndices.Add(data.Elements[i][3]);
                        mesh.TriangleIndices.Add(data.Elements[i][2]);
                    }
                    else
                    {
                        // The quad is split along the 1–3 diagonal; for element nodes
                        // [10,11,12,13] this adds 10,11,13 and then 11,12,13.
                        mesh.TriangleIndices.Add(data.Elements[i][0]);
                        mesh.TriangleIndices.Add(data.Elements[i][1]);
                        mesh.TriangleIndices.Add(data.Elements[i][3]);
                        mesh.TriangleIndices.Add(data.Elements[i][1]);
                        mesh.TriangleIndices.Add(data.Elements[i][2]);
                        mesh.TriangleIndices.Add(data.Elements[i][3]);    
                    }
                }
            }

            // The mesh is attached even with no triangles, so Geometry is non-null whenever the
            // inputs were present.
            geometry.Geometry = mesh;

            return geometry;
        }

        /// <summary>
        /// Создать визуальное представление сетки
        /// </summary>
        /// <param name="data">Данные</param>
        /// <returns>Проекция элементов</returns>
        public static GeometryModel3D CreateSurfaceElementGeometry(BaseElements data)
        {
            // Builds private frozen collections from this element's own nodes and normals; a null
            // source gives an empty collection rather than null.
            Point3DCollection positions = CreatePositions(data.Nodes);
            Vector3DCollection normals = CreateNormals(data.Normals);

            return CreateSurfaceElementGeometry(data, positions, normals);
        }

        /// <summary>
        /// Создать коллекцию точек линий ребер элементов
        /// </summary>
        /// <param name="data">Данные модели</param>
        /// <param name="positions">Координаты</param>
        /// <returns>Коллекция точек ребер</returns>
        public static ObservableCollection<Point3D> CreateSurfaceLinePoints(
            BaseElements data,
            Point3DCollection positions)
        {
            // Null means no lines at all, unlike an unsupported vertex count, which yields an
            // empty collection.
            if (data.Elements == null || positions == null)
            {
                return null;
            }

            // Each edge contributes two consecutive points, a segment's start and end; an edge
            // shared by neighbouring elements appears once per element.
            List<Point3D> points = new List<Point3D>();
            int count = data.Elements.Count;
            int vcount = data.Elements.VertexCount;
            if (vcount == 3)
            {
                for (int i = 0; i < count; i++)
                {
                    // Triangle edges are walked 0→2→1→0, which gives 6 points per element, so 10
                    // triangles give 60 points.
                    points.Add(positions[data.Elements[i][0]]);
                    points.Add(positions[data.Elements[i][2]]);
                    points.Add(positions[data.Elements[i][2]]);
                    points.Add(positions[data.Elements[i][1]]);
                    points.Add(positions[data.Elements[i][1]]);
                    points.Add(positions[data.Elements[i][0]]);
                }
            }
            else if (vcount == 4)
            {
                for (int i = 0; i < count; i++)
                {
                    // Quad edges are walked 0→3→2→1→0, which gives 8 points per element.
                    points.Add(positions[data.Elements[i][0]]);
                    points.Add(positions[data.Elements[i][3]]);
                    points.Add(positions[data.Elements[i][3]]);
                    points.Add(positions[data.Elements[i][2]]);
                    points.Add(positions[data.Elements[i][2]]);
                    points.Add(positions[data.Elements[i][1]]);
                    points.Add(positions[data.Elements[i][1]]);
                    points.Add(positions[data.Elements[i][0]]);
                }
            }

            ObservableCollection<Point3D> oc = new ObservableCollection<Point3D>(points);
            return oc;
        }

        /// <summary>
        /// Создать расцветки по умолчанию
        /// </summary>
        /// <returns>Расцветка</returns>
        protected override Material DefaultFrontMaterial()
        {
            // The front uses aqua at opacity 0.25, and the back material uses dark gray at the
            // same opacity, so the two sides render in different colors.
            DiffuseMaterial m =
               new DiffuseMaterial(
               BrushHelper.ChangeOpacity(Brushes.Aqua, 0.25));
            return m;
        }

        /// <summary>
        /// Создать расцветки по умолчанию
        /// </summary>
        /// <returns>Расцветка</returns>
        protected override Material DefaultBackMaterial()
        {
            return new DiffuseMaterial(
                 BrushHelper.ChangeOpacity(Brushes.DarkGray, 0.25));
        }

        /// <summary>
        /// Создать коллекцию линий границ ребер элементов
        /// </summary>
        /// <returns>Коллекция линий границ ребер</returns>
        protected override ObservableCollection<Point3D> CreateLinePoints()
        {
            // Uses the positions set by SetSharedData or by the constructor; if none were set, the
            // result is null.
            ObservableCollection<Point3D> linepositions =
              CreateSurfaceLinePoints(data, positions);

            return linepositions;
        }

        /// <summary>
        /// Создать отображение
        /// </summary>
        /// <returns>Геометрия элементов</returns>
        protected override Model3D CreateGeometry()
        {
            GeometryModel3D geometry;
            // Shared collections are used only when both are present; if either is missing, the
            // element builds its own from its nodes and normals.
            if (positions != null && normals != null)
            {
                geometry = CreateSurfaceElementGeometry(
                    data, positions, normals);
            }
            else
            {
                geometry = CreateSurfaceElementGeometry(data);
            }

            // Materials are set on every path, including the mesh-less model returned for
            // incomplete data.
            geometry.Material = DefaultFrontMaterial();
            geometry.BackMaterial = DefaultBackMaterial();

            return geometry;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public SurfaceElementVisualModel(SurfaceElements data)
            : base(data)
        {
        }

        /// <summary>
        /// Конструктор модели поверхностных элементов
        /// </summary>
        /// <param name="data">Данные</param>
        /// <param name="positions">Координаты</param>
        /// <param name="normals">Нормали</param>
        public SurfaceElementVisualModel(BaseElements data, Point3DCollection positions, Vector3DCollection normals)
            : base(data, positions, normals)
        {
        }
    }
}
