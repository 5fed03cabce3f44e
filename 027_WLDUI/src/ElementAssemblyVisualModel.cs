/*
 * Presents an assembly of finite elements as one visual model whose child element models all draw
 * from a single pair of frozen position and normal collections built from the assembly's nodes and
 * normals. CreateElementModels builds those collections, wraps each element through the model
 * factory, gives every child the shared collections, then sets up edge lines and applies a brush
 * to the children. The property grid reads name, element count and node count straight from the
 * data. A new color brush is pushed to the children only when it differs from the current one.
 */
namespace WLDUI
{
    using FEM.Core;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows.Media;
    using TALBERO.WPF;
    using TALBERO.Base;

    /// <summary>
    /// Отображение сборки элементов
    /// </summary>
    [Name(typeof(WLDUIResource), "ElementAssembly")]
    public class ElementAssemblyVisualModel : ElementCollectionVisualModel<ElementAssembly<BaseElements>>
    {
        /// <summary>
        /// Создать отображения элементов
        /// </summary>
        protected override void CreateElementModels()
        {
            // With no assembly there is nothing to build, and the method returns before touching
            // any field.
            if (data == null)
            {
                return;
            }
            
            // Built once per assembly so every child indexes the same node arrays; element
            // connectivity therefore has to refer to assembly node numbers.
            positions = ElementVisualModel.CreatePositions(data.AssemblyNodes);
            normals = ElementVisualModel.CreateNormals(data.AssemblyNormals);

            int count = data.Count;
            // A fresh collection replaces any earlier list, so calling this again rebuilds every
            // child model.
            elementmodels = new ObservableCollection<ElementVisualModel>();
            for (int i = 0; i < count; i++)
            {
                ElementVisualModel elementmodel =
                  ModelFactory.CreateElementModel(data[i]);

                // Has to happen before a child is asked for geometry, because the surface model's
                // CreateGeometry only uses shared collections when both are set.
                elementmodel.SetSharedData(positions, normals);

                elementmodels.Add(elementmodel);
            }

            CreateLinePoints();

            // The brush goes back to the default on each rebuild before it is pushed to the
            // children.
            colorbrush = GetDefaultBrush();

            AssignBrush();
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="data">Данные</param>
        public ElementAssemblyVisualModel(ElementAssembly<BaseElements> data)
            : base(data)
        {
        }

        /// <summary>
        /// Имя
        /// </summary>
        [CategoryProperty(typeof(WLDUIResource), "GeneralCategory")]
        [Name(typeof(WLDUIResource), "Name")]
        public string Name
        {
            get { return Data.Name; }
            set
            {
                Data.Name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// Количество элементов
        /// </summary>
        [CategoryProperty(typeof(WLDUIResource), "GeneralCategory")]
        [Name(typeof(WLDUIResource), "ElementCount")]
        public int ElementCount
        {
            get { return Data.Count; }
        }

        /// <summary>
        /// Количество узлов
        /// </summary>
        [CategoryProperty(typeof(WLDUIResource), "GeneralCategory")]
        [Name(typeof(WLDUIResource), "NodeCount")]
        public int NodeCount
        {
            get { return Data.AssemblyNodes.Count; }
        }

        /// <summary>
        /// Цвет модели
        /// </summary>
        [Name(typeof(WLDUIResource), "Color")]
        [Browsable(true)]
        [CategoryProperty(typeof(WLDUIResource), "VisualizationCategory")]
        public override Brush ColorBrush
        {
            get
            {
                if (colorbrush == null)
                {
                    colorbrush = GetDefaultBrush();
                }

                return colorbrush;
            }

            set
            {
                // Reference comparison: assigning the same brush object again skips the
                // re-coloring and the notification.
                if (colorbrush != value)
                {
                    colorbrush = value;

                    AssignBrush();

                    // Обновить свойства
                    RaisePropertyChanged("ColorBrush");
                }
            }
        }
    }
}
