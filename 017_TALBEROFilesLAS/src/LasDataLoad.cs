/*
 * Loads LAS files into WellLog observations. Format detection and parsing are delegated to
 * LasFile; LoadData then builds a depth collection, either from the file's depth curve or from
 * Start and Step. It corrects that collection and creates one Curve per selected LAS curve on the
 * corrected depths. Ascending-versus-descending order is detected so that depths, and the values
 * of each curve, are reversed when needed. Header parameters are copied into the observation.
 * Problems are reported through AddError, AddWarning and AddContent. Cancellation returns false
 * without an error, and any other exception is logged and also returns false.
 */
using TALBERO.Base.Algorithms;
using TALBERO.Base.Units;
using TALBERO.Data;
using TALBERO.Reading;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TALBERO.Files.LAS
{
    using TALBERO.Base;

    /// <summary>
    /// Класс для загрузки из файла LAS.
    /// </summary>
    public class LasDataLoad : FileLoader
    {
        /// <summary>
        /// Конструктор класса для загрузки файлов формата LAS. 
        /// </summary>
        public LasDataLoad() 
            : base()
        {
            // NeedEncoding is set to true for the LAS loader.
            NeedEncoding = true;
        }

        #region Implementation of abstract members

        /// <summary>
        /// Определение формата файла.
        /// </summary>
        /// <param name="filePath">Путь.</param>
        /// <returns>Формат.</returns>
        public override DataFormatDetection DetectFormat(string filePath)
        {
            return LasFile.DetectFormat(filePath);
        }

        /// <summary>
        /// Добавление DataFile в DataFileList.
        /// </summary>
        /// <param name="filePath">Путь к добавляемому файлу.</param>
        /// <returns>DataFile.</returns>
        protected override DataFile OnAddDataFile(string filePath)
        {
            // Every file added is registered in DataFileList before it is returned.
            var lasFile = new LasFile(filePath);
            DataFileList.Add(lasFile);
            return lasFile;
        }

        /// <summary>
        /// Описание формата загрузки.
        /// </summary>
        public override string Description
        {
            get { return LasIdentifierResource.Las1_2or2_0; }
        }

        /// <summary>
        /// Поддерживаемые форматом расширения файлов.
        /// </summary>
        /// <returns>Активные расширения файлов формата.</returns>
        public override string[] Extensions()
        {
            return new[] { LasIdentifierResource.Extensions };
        }

        /// <summary>
        /// Загрузка данных из файла.
        /// </summary>
        /// <param name="dataFile">Файл</param>
        /// <returns>Результат попытки загрузить данные</returns>
        protected override bool LoadData(DataFile dataFile)
        {
            try
            {
                var lasFile = dataFile as LasFile;

                // The progress maximum counts only selected curves, but IncrementProcessStatus
                // below runs once for every curve in the file.
                SetMaxProcessProgressValue(lasFile);

                // Получение кривой глубин
                bool isDown; // исходный порядок кривой глубин, если по возрастанию - true
                DepthCollection depthCurve;
                // The returned flag is true when the source depths increase. The collection it
                // returns is already in ascending order.
                isDown = CreateDepthCurve(lasFile, out depthCurve);

                // A missing or empty depth collection, for example when the file has neither a
                // depth curve nor a usable Start and Step, stops the load with an error.
                if (depthCurve == null || depthCurve.Count == 0)
                {
                    AddError(dataFile, LasResource.CreateDepthCurveError);
                    return false;
                }

                // Создание наблюдение, заполнение кривой глубин
                WellLog observation = new WellLog(Path.GetFileName(lasFile.Name));

                // Запись исходной кривой глубин
                observation.SourceDepthSet = depthCurve;
                // The uncorrected depths are kept in SourceDepthSet, while every channel is built
                // on the corrected collection.
                DepthCollection correctDepthCurve = CorrectDepthCurve(depthCurve);

                observation.DepthCanal = correctDepthCurve;

                foreach (LasCurve lasCurve in lasFile.Curves)
                {
                    // Unselected curves are skipped, but they still advance progress and are still
                    // checked for cancellation.
                    if (lasCurve.Selected == true)
                    {
                        // Создание значений каналов
                        var curveValues = new CurveValues();

                        // Values are copied one by one into a new CurveValues container, in file
                        // order.
                        foreach (double value in lasCurve.Data)
                        {
                            var valueDouble = (double)value;
                            curveValues.Add(valueDouble);
                        }

                        // Создание каналов наблюдения, заполнение названий, единиц измерения и описаний
                        var channel = new Curve(lasCurve.Description.Mnemonics, correctDepthCurve, curveValues);

                        // After the channel is added, its values are reversed when the file's
                        // depths were descending. This keeps them aligned with the depth
                        // collection, which CreateDepthCurve has already reversed.
                        channel.Description = lasCurve.Description.Description;
                        channel.Units = lasCurve.Description.Units;

                        // Добавление каналов в наблюдение
                        ObservationValidator.AddCanal(observation, channel);

                        // Реверс вверх-вниз для файлов, где глубины исходно упорядочены на убывание
                        if (isDown == false)
                            curveValues.Reverse();
                    }

                    // Cancellation is checked once per curve and is raised as
                    // CancelLongProcessException, which the catch below turns into a plain false.
                    if (IsProcessCanceled == true)
                        throw new CancelLongProcessException();

                    IncrementProcessStatus();
                }

                // Загрузка параметров в наблюдение
                foreach (DataFileParametersItem parameter in lasFile.ParametersSection.Parameters)
                {
                    // Each parameter value is stored as its string form; a null Value throws here
                    // and is reported by the general catch.
                    var observationParameter = new TALBERO.Data.Parameter<object>(parameter.Name, parameter.Value.ToString());

                    observationParameter.Units = parameter.Units;
                    observationParameter.Description = parameter.Description;
                    observation.Parameters.Add(observationParameter);
                }

                // Добавление наблюдение в список
                Observations.Add(observation);
            }
            catch (CancelLongProcessException)
            {
                return false;
            }
            catch (Exception e)
            {
                // The full exception text, stack trace included, is recorded against the file.
                AddError(dataFile, e.ToString());
                return false;
            }

            return true;
        }


        #endregion

        /// <summary>
        /// Установка значения процесса.
        /// </summary>
        /// <param name="lasFile">Загружаемый файл.</param>
        private void SetMaxProcessProgressValue(LasFile lasFile)
        {
            // Only curves flagged Selected are counted.
            int countOfCanals = 0;

            foreach (LasCurve curve in lasFile.Curves)
            {
                if (curve.Selected == true)
                    countOfCanals++;
            }

            SetMaxProcessValue(countOfCanals);
        }

        /// <summary>
        /// Формирование кривой глубин из кривой LAS (иначе по циклу глубин).
        /// </summary>
        /// <param name="lasFile">Загружаемый файл.</param>
        /// <param name="depthCollection">Кривая глубин.</param>
        /// <returns>Истинно: если кривая глубин соответствует направлению вверх.</returns>
        private bool CreateDepthCurve(LasFile lasFile, out DepthCollection depthCollection)
        {
            var depthDoubleCollection = new List<Depth>();
            bool isDown = false;

            // When the file has a depth curve, that curve is preferred over Start and Step.
            if (lasFile.DepthCurve != null)
            {
                AddContent(LasResource.CreateDepthCurveByCurve + " " + lasFile.DepthCurve.Description.Mnemonics);

                // Direction is decided by a majority of adjacent differences, so a few
                // out-of-order samples do not flip it.
                isDown = DefineDirection(lasFile.DepthCurve.Data);

                LengthUnit depthUnit = LengthUnits.GetUnitBySymbol(lasFile.DepthCurve.Description.Units);

                // An unknown unit symbol is reported as an error, and then metres are assumed so
                // that loading can continue.
                if (depthUnit == null)
                {
                    AddError(lasFile, LasResource.DepthUnitsUndefined);
                    depthUnit = LengthUnits.Meter;
                }
                else
                    AddContent(lasFile, LasResource.DepthUnits + depthUnit.Name);

                bool flagUndefineDepth = false;

                // NaN depths become Depth.IncorrectDepth. Only one error is logged after the loop,
                // however many NaNs there were.
                foreach (double item in lasFile.DepthCurve.Data)
                {
                    var value = (double)item;
                    var depth = new Depth();

                    // Неопределенные значения перекодируются в положительное неопределенное значение
                    if (double.IsNaN(value) == false)
                        depth.SetValue(value, depthUnit);
                    else
                    {
                        depth = Depth.IncorrectDepth;
                        flagUndefineDepth = true;
                    }

                    depthDoubleCollection.Add(depth);
                }

                if (flagUndefineDepth)
                    AddError(lasFile, LasResource.DepthUndefine);

                // The header interval is compared with the first and last curve depths before any
                // reversal, so a descending file matches when Start is the first row.
                if (lasFile.Start != null && lasFile.Stop != null && !(lasFile.Start == depthDoubleCollection.First() && lasFile.Stop == depthDoubleCollection.Last()))
                    AddWarning(lasFile, LasResource.DepthIntervalsNotEquals);
            }
            // Если нет кривой глубин
            else if (lasFile.Step != null && lasFile.Start != null && lasFile.Step != Depth.Zero)
            {
                // Without a depth curve, one depth per sample of the first curve is generated as
                // Start + Step × index. For example, Start 100, Step 0.5 and 3 samples give 100,
                // 100.5 and 101. A zero or missing Step skips this branch and leaves the
                // collection empty.
                for (int index = 0; index < lasFile.Curves.First().Data.Length; index++)
                {
                    depthDoubleCollection.Add(lasFile.Start.Value + lasFile.Step.Value * index);
                }

                // A positive step means ascending depths; with Step −0.5 the values 100, 99.5 and
                // 99 are later reversed to 99, 99.5 and 100.
                isDown = lasFile.Step.Value > Depth.Zero;

                AddContent(lasFile, LasResource.CreateDepthCurveByStep);
            }

            // Уведомление о ориентации кривой глубин
            if (isDown)
                AddContent(lasFile, LasResource.DirectionUp);
            else
                AddContent(lasFile, LasResource.DirectionDown);

            // Если глубины расположены сверху вниз делается реверс
            if (isDown == false)
                depthDoubleCollection.Reverse();

            // When neither branch ran, this wraps an empty list, which LoadData treats as an
            // error.
            depthCollection = new DepthCollection(depthDoubleCollection);

            return isDown;
        }

        /// <summary>
        /// Определение порядка направления кривой глубин.
        /// </summary>
        private static bool DefineDirection(double[] data)
        {
            var countIncrease = 0;
            var countDecrease = 0;

            // Pairs that contain a NaN are skipped, and equal neighbours count toward neither
            // total.
            for (int indexCurrent = 1; indexCurrent < data.Length; indexCurrent++)
            {
                if (double.IsNaN(data[indexCurrent]) == false && double.IsNaN(data[indexCurrent - 1]) == false)
                {
                    if (data[indexCurrent] - data[indexCurrent - 1] > 0)
                        countIncrease++;
                    else if (data[indexCurrent] - data[indexCurrent - 1] < 0)
                        countDecrease++;
                }
            }

            // Ties give false. For example, 1, 2, 1 has one rise and one fall, so it is treated as
            // descending. Arrays shorter than two values also return false.
            return countDecrease < countIncrease;
        }

        /// <summary>
        /// Корректировка кривой глубин.
        /// </summary>
        /// <param name="sourceDepths">Исходная кривая глубин.</param>
        /// <returns>Кривая глубин.</returns>
        private DepthCollection CorrectDepthCurve(DepthCollection sourceDepths)
        {
            // Bad and Filling outcomes are only logged; ResultDepths is returned in every case.
            var depthsCorrection = new DepthsCorrection(sourceDepths);
            DepthsCorrectionResult result = depthsCorrection.AutoCorrection();
            if (result == DepthsCorrectionResult.Bad)
            {
                AddError(LasResource.DepthsCorrection);
            }
            else if (result == DepthsCorrectionResult.Filling)
            {
                AddError(LasResource.DepthsCorrectionFilling);
            }

            return depthsCorrection.ResultDepths;
        }
    }
}
