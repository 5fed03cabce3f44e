/*
 * Builds a LAS file from the selected log channels and the chosen depth interval. The export
 * parameters go into the Well or Parameter header sections. A depth grid is either cut from the
 * first channel's own depths or generated from the interval and step. Every exported Curve is then
 * linearly interpolated onto that grid and written after the depth curve. Progress is reported in
 * steps that match EstimateMaxStepsCount: one after the depth curve, one per channel and one after
 * writing. The process can be cancelled between channels.
 */
using System;
using System.Linq;
using TALBERO.Base.Units;
using TALBERO.Base;
using TALBERO.Data;
using TALBERO.Writing;
using TALBERO.Writing.ParametersExport;

namespace TALBERO.Files.LAS.Export
{
    /// <summary>
    /// Класс, выгружающий данные каротажа в LAS-файл.
    /// </summary>
    public class ExportLas : TALBERO.Writing.ExportProcess
    {
        /// <summary>
        /// Конструктор для создания объекта класса <see cref="ExportLas"/>.
        /// </summary>
        public ExportLas()
            : base(LasResource.ExportLas)
        {
        }

        /// <summary>
        /// Строка-фильтр.
        /// </summary>
        public override string Filter
        {
            get { return LasIdentifierResource.Filter; }
        }

        /// <summary>
        /// Предикат для проверки кривых перед выгрузкой.
        /// </summary>
        protected override Func<Channel, bool> Predicate
        {
            // Compares exact runtime types, so only plain Curve channels pass; an instance of any
            // class derived from Curve is rejected.
            get { return _ => _.GetType() == typeof(Curve); }
        }

        /// <summary>
        /// Вычисляются количество шагов в процессе выгрузки.
        /// </summary>
        protected override int EstimateMaxStepsCount()
        {
            // The result must match the number of IncrementStep calls in DoExport, which
            // ComputeStepCount provides.
            return ComputeStepCount();
        }

        /// <summary>
        /// Осуществляет выгрузку данных.
        /// </summary>
        protected override void DoExport()
        {
            // The LasFile is opened on the target path, and the using block disposes it once Write
            // has finished.
            using (var lasfile = new LasFile(FileName))
            {
                // Any curves LasFile already holds are cleared so the output contains only the
                // depth curve and the exported channels added below.
                lasfile.Curves.Clear();

                // Запись параметров
                foreach (ExportParameter parameter in ExportedParameters)
                {
                    var lasParam = new LasParameter(parameter.Name);
                    lasParam.Data = parameter.Value.ToString();

                    // Null units and descriptions are written as empty strings, so the LAS
                    // parameter never carries a null field.
                    if (parameter.Units == null)
                        lasParam.Units = "";
                    else
                        lasParam.Units = parameter.Units;

                    if (parameter.Description == null)
                        lasParam.Description = "";
                    else
                        lasParam.Description = parameter.Description;

                    // Parameters are routed by their table identifier; a parameter whose table
                    // matches neither Well nor Parameters is silently left out of the file.
                    if (parameter.Table == LasIdentifierResource.WellParameters)
                        lasfile.AddParameter(LasSection.Well, lasParam);
                    else if (parameter.Table == LasIdentifierResource.Parameters)
                        lasfile.AddParameter(LasSection.Parameter, lasParam);
                }

                // Шаг определяется участком 
                TALBERO.Data.DepthCollection depthCurve;
                // In data-driven mode the grid reuses the first channel's own depths between the
                // samples nearest to the interval top and bottom, inclusive. For example, depths
                // 10, 10.5, 11 and 11.5 with a top of 10.4 and a bottom of 11.2 give indexes 1 and
                // 2, so the grid is 10.5 and 11. Canals must not be empty here, or First throws.
                if (StepByData == true)
                {
                    var sourceDepth = Canals.First().DepthSet;
                    var top = sourceDepth.FindNearestDepthIndex(DepthInterval.Top);
                    var bottom = sourceDepth.FindNearestDepthIndex(DepthInterval.Bottom);

                    depthCurve = new TALBERO.Data.DepthCollection(sourceDepth
                                                              .Where((depth, index) => index >= top && index <= bottom)
                                                              .ToList());
                }
                else
                    // Шаг определяется параметрами
                    depthCurve = new TALBERO.Data.DepthCollection(DepthInterval, Step);

                // A data-driven grid may be irregular, so a zero step is written, which in LAS
                // marks variable spacing; otherwise the requested step is written.
                lasfile.Step = StepByData == true ? Depth.Zero : Step;
                // Start and Stop are taken from the grid's first and last values, so an empty grid
                // makes First throw.
                lasfile.Start = depthCurve.First();
                lasfile.Stop = depthCurve.Last();

                var depthCurveLas = CreateLasDepthCurve(depthCurve);
                IncrementStep();
                lasfile.Curves.Add(depthCurveLas);

                var depths = new ReadOnlySortedCollection<double>(depthCurve.ToArray());
                // Each channel is resampled onto the same sorted depth array, so all data columns
                // line up row by row with DEPT.
                foreach (Channel curve in Canals)
                {
                    // Добавление кривой
                    lasfile.Curves.Add(CreateLasCurve(curve as Curve, depths));
                    IncrementStep();

                    // Cancellation is checked only after a whole channel has been added, so a
                    // cancel never leaves a half-built curve.
                    if (IsCanceled == true)
                        NotificationProcess.RaiseCancelException();
                }

                lasfile.Write(FileName);
                IncrementStep();
            }
        }
        /// <summary>
        /// Определение числа шагов в процессе.
        /// </summary>
        /// <returns></returns>
        private int ComputeStepCount()
        {
            // Two steps are added to the channel count: one for the depth curve and one for
            // writing the file.
            return Canals.Count + 2;// +1 для записи данных заголовка +1 для записи данных 
        }

        /// <summary>
        /// Создание кривой глубин для записи в файл LAS по кривой глубин.
        /// </summary>
        /// <param name="depthCurve">Кривая глубин.</param>
        /// <returns>Кривая.</returns>
        private static LasCurve CreateLasDepthCurve(TALBERO.Data.DepthCollection depthCurve)
        {
            // The depth curve is always named DEPT and always labelled in metres, whatever the
            // unit of the depth values.
            return new LasCurve("DEPT")
            {
                Description =
                {
                    Units = "M",
                    Description = "Depth curve"
                },
                Data = depthCurve.ToArray(),
            };
        }

        /// <summary>
        /// Создание кривой LAS
        /// </summary>
        /// <param name="canal">Кривая по которой создается кривая LAS</param>
        /// <param name="depthCurve">Кривая глубин выгружаемой кривой</param>
        /// <returns></returns>
        private static LasCurve CreateLasCurve(Curve canal, ReadOnlySortedCollection<double> depthCurve)
        {
            var lasCurve = new LasCurve(canal.Name);
            lasCurve.Description.Units = canal.Units;
            lasCurve.Description.Description = canal.Description;

            // NaN samples are turned into nulls before interpolation, so the interpolator receives
            // the missing values as nulls.
            var valuePreprocess = new TALBERO.Base.Algorithms.Interpolation.LineInterpolationNullable(
                                        new ReadOnlySortedCollection<double>(canal.DepthSet.ToArray()),
                                        canal.GetValuesByDepth().Select(v => double.IsNaN(v) ? (double?)null : v).ToArray());
            // Nulls returned by the interpolator, for example at grid depths it cannot fill, are
            // turned back into NaN for the LAS data.
            lasCurve.Data = valuePreprocess.GetValues(depthCurve).Select(v => v ?? double.NaN).ToArray();

            return lasCurve;
        }
    }
}
