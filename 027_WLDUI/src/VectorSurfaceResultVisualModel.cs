/*
 * Colors surface elements by one selected component of a vector result. GetResultLimits takes that
 * component's minimum and maximum from the result's vector limits. GetColorValues maps the
 * component at each assembly node to a fraction of the plot range. The component is chosen through
 * Label, which converts the label to an index and then refreshes data and element colors, so index
 * and label change together.
 */
namespace WLDUI
{
    using FEM.Core;
    using Mathematics.LA;
    using System;
    using TALBERO.WPF;
    using TALBERO.Base;

    /// <summary>
    /// Визуальная модель векторных результатов на поверхностных элементах
    /// </summary>
    [Name(typeof(WLDUIResource), "VectorSurfaceResultModel")]
    public class VectorSurfaceResultVisualModel : SurfaceResultVisualModel<Vector3D>
    {
        /// <summary>
        /// Получить пределы результата
        /// </summary>
        /// <returns>Пределы результатов</returns>
        protected override ScalarLimits GetResultLimits()
        {
            if (data != null)
            {
                // Expects data to be a VectorSurfaceResult whose Limits are VectorLimits; the
                // per-component extremes at the selected index become the scalar range.
                VectorLimits limits = (data as VectorSurfaceResult).Limits as VectorLimits;
                return new ScalarLimits(limits.Minimum[index], limits.Maximum[index]);
            }

            // Without data, a default ScalarLimits is returned.
            return new ScalarLimits();
        }

        /// <summary>
        /// Создать значения параметра для закраски
        /// </summary>
        /// <returns>Значения</returns>
        protected override ColorValues GetColorValues()
        {
            if (data == null)
            {
                return null;
            }

            ColorValues colorvalues = new ColorValues();
            // One value per assembly node, so colors are indexed the same way as the shared node
            // positions.
            int count = data.Elements.AssemblyNodes.Count;
            colorvalues.Count = count;


            VectorSurfaceResult vresult = data as VectorSurfaceResult;
            for (int i = 0; i < count; i++)
            {
                // Example: with a plot minimum of -2 and a Length of 4, a component of 1 gives (1
                // - (-2)) / 4 = 0.75. Values outside the plot range fall outside 0..1, and a zero
                // Length makes the double division give infinity or NaN.
                colorvalues[i] = (vresult.Result[i][index] - plotLimits.Minimum) / plotLimits.Length;
            }

            return colorvalues;
        }

        /// <summary>
        /// Индекс
        /// </summary>
        protected int index = 1;

        /// <summary>
        /// Метка
        /// </summary>
        protected string label = "x";

        /// <summary>
        /// Конструктор
        /// </summary>
        protected VectorSurfaceResultVisualModel()
            : base()
        { 
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="data">Данные</param>
        public VectorSurfaceResultVisualModel(VectorSurfaceResult data)
            : base(data)
        {
        }

        /// <summary>
        /// Метка
        /// </summary>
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
                    // The index is updated before the refresh calls, so anything they compute from
                    // GetResultLimits or GetColorValues uses the new component.
                    index = VisualModel<ElementResult>.Index(value);

                    label = value;

                    UpdateCurrentData();

                    UpdateElementColors();

                    // Besides Label, the display minimum, maximum and step are announced as
                    // changed after a component switch.
                    RaisePropertyChanged("Label");
                    RaisePropertyChanged("DisplayMinimum");
                    RaisePropertyChanged("DisplayMaximum");
                    RaisePropertyChanged("DisplayStep");
                }
            }
        }
    }
}
