/*
 * Rebuilds a well log's depth sequence so that it rises steadily. AutoCorrection works on the
 * source depths as given. CorrectByMarks first redraws the depths between marked samples as
 * straight lines and extrapolates past the marks, then hands that list to the same routine.
 * AutoCorrectInner splits the sequence into monotone runs and takes the mean step of the longest
 * run. It joins later and earlier runs to that run by interpolation, extrapolates both ends and
 * spreads out repeated depths. The output is stored in resultDepths; when no usable run exists, a
 * uniform fill from DefaultStart and DefaultStep is stored instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TALBERO.Base;
using TALBERO.Data;

namespace TALBERO.RW
{
    /// <summary>
    /// Класс корректировки глубин.
    /// </summary>
    public class DepthCorrector
    {
        /// <summary>
        /// допустимый интервал глубин.
        /// </summary>
        private DepthInterval possibleDepthInterval = new DepthInterval(new Depth(-10000), new Depth(1000000));

        /// <summary>
        /// Глубины для корректировки.
        /// </summary>
        private readonly DepthCollection sourceDepths;

        /// <summary>
        /// Глубины для корректировки.
        /// </summary>
        private DepthCollection resultDepths;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DepthCorrector" />
        /// </summary>
        /// <param name="sourceDepths">Глубины для корректировки.</param>
        public DepthCorrector(DepthCollection sourceDepths)
        {
            if (sourceDepths == null)
            {
                throw new ArgumentNullException("sourceDepths");
            }

            this.sourceDepths = sourceDepths;
            // With these defaults, a rise of more than 2 between neighbours breaks a monotone run.
            // A gap is bridged only when it misses the extrapolated depth by less than 10. A
            // uniform fill starts at 0 with step 0.2.
            MaxStep = new Depth(2);
            MaxJump = new Depth(10);
            DefaultStart = new Depth(0);
            DefaultStep = new Depth(0.2);
        }

        /// <summary>
        /// Gets or sets максимально возможная разность шагов при которой алгоритм вычисления новый глубин представляет собой обычное накопление.
        /// </summary>
        public Depth MaxStep { get; set; }

        /// <summary>
        /// Gets or sets максимально возможное расхождение алгоритма вычислений с исходными глубинами.
        /// </summary>
        public Depth MaxJump { get; set; }

        /// <summary>
        /// Gets or sets начальная глубина для случая, когда все Depth.Undefined
        /// </summary>
        public Depth DefaultStart { get; set; }

        /// <summary>
        /// Gets or sets шаг для случая, когда все Depth.Undefined
        /// </summary>
        public Depth DefaultStep { get; set; }

        /// <summary>
        /// Gets новый набор глубин.
        /// </summary>
        public DepthCollection ResultDepths
        {
            get
            {
                // Holds null until AutoCorrection or CorrectByMarks has run; every path of
                // AutoCorrectInner assigns it and replaces the previous result.
                return this.resultDepths;
            }
        }

        /// <summary>
        /// Определяет направление глубин по прирощению.
        /// </summary>
        /// <param name="depths">Глубины.</param>
        /// <returns>Направление.</returns>
        public static LoggingDirection GetDirection(IList<Depth> depths)
        {           
            // Fewer than two depths give no increments to judge.
            if (depths.Count < 2)
            {
                return LoggingDirection.Undefined;
            }

            int down = 0;
            int up = 0;
            int equal = 0;
            for (int i = 1; i < depths.Count; i++)
            {
                if (depths[i] < depths[i - 1])
                {
                    down++;
                }
                else if (depths[i] > depths[i - 1])
                {
                    up++;
                }
                else
                {
                    equal++;
                }
            }

            LoggingDirection directionResult = LoggingDirection.Undefined;
            // A direction needs at least four fifths of (Count minus equal steps), in integer
            // arithmetic. Decreasing depths map to Up and increasing ones to Down, and Up is
            // tested first. Example: 11 strictly decreasing depths give down 10 against (4*11)/5 =
            // 8, so Up. Six depths with 3 rises and 2 equal steps give up 3 against (4*4)/5 = 3,
            // so Down.
            if (down > 0 && down >= (4 * (depths.Count - equal)) / 5)
            {
                directionResult = LoggingDirection.Up;
            }
            else if (up > 0 && up >= (4 * (depths.Count - equal)) / 5)
            {
                directionResult = LoggingDirection.Down;
            }

            return directionResult;
        }

        /// <summary>
        /// Возвращает количество ненулевых отметок.
        /// </summary>
        /// <param name="marks">Отметки.</param>
        /// <param name="isDirectionUp">Признак, что канал идет вверх.</param>
        /// <returns>Кол-во ненулевых отметок.</returns>
        public CorrectionResult CorrectByMarks(bool[] marks, bool isDirectionUp)
        {
            if (marks == null)
            {
                throw new ArgumentNullException("marks");
            }

            // Each mark flags the depth at the same index, so the two lengths must match.
            if (marks.Length != sourceDepths.Count)
            {
                throw new ArgumentException("marks.LengthUnits != sourceDepths.Count");
            }

            List<int> indexes = new List<int>();

            for (int i = 0; i < marks.Length; i++)
            {
                if (marks[i])
                {
                    indexes.Add(i);
                }
            }

            List<Depth> resultDepthList = sourceDepths.ToList();

            // With two or fewer depths, or with no marks, the unchanged copy goes straight to
            // AutoCorrectInner.
            if (resultDepthList.Count > 2 && indexes.Count > 0)
            {
                Depth zeroDepth = new Depth(0);
                Depth tempStep = zeroDepth;

                // A pair of consecutive marks is used only if its mean step per sample lies
                // between zero and MaxStep. The samples between such marks become a straight line
                // from the earlier mark's source depth; other pairs keep their depths. Example:
                // marks at 0 and 5 with depths 100 and 101 give step 0.2 and fill indexes 1 to 4
                // with 100.2 to 100.8.
                for (int i = 1; i < indexes.Count; i++)
                {
                    Depth diff = sourceDepths[indexes[i]] - sourceDepths[indexes[i - 1]];

                    Depth curStep = diff / (indexes[i] - indexes[i - 1]);

                    if (curStep >= zeroDepth && curStep <= this.MaxStep)
                    {
                        // When the direction is up, tempStep ends as the last accepted step;
                        // otherwise it ends as the first nonzero accepted step.
                        if (isDirectionUp || tempStep == zeroDepth)
                        {
                            tempStep = curStep;
                        }

                        for (int j = indexes[i - 1] + 1; j < indexes[i]; j++)
                        {
                            resultDepthList[j] = sourceDepths[indexes[i - 1]] + curStep * (j - indexes[i - 1]);
                        }
                    }
                }

                // Up extends past the last mark by repeated addition; otherwise the depths before
                // the first mark are rebuilt by repeated subtraction. Either way, the extension
                // happens only if the step lies between zero and MaxStep.
                if (isDirectionUp)
                {
                    // Without an accepted step, the mean is taken from index 0 to the last mark.
                    // If the only mark is at index 0, the whole list is used, which avoids
                    // dividing by zero.
                    if (tempStep == zeroDepth)
                    {
                        if (indexes.Last() == 0)
                        {
                            tempStep = (resultDepthList.Last() - resultDepthList.First()) / (double)(resultDepthList.Count - 1);
                        }
                        else
                        {
                            tempStep = (resultDepthList[indexes.Last()] - resultDepthList[0]) / indexes.Last();
                        }
                    }

                    if (tempStep >= zeroDepth && tempStep <= this.MaxStep)
                    {
                        for (int i = indexes.Last() + 1; i < resultDepthList.Count; i++)
                        {
                            resultDepthList[i] = resultDepthList[i - 1] + tempStep;
                        }
                    }
                }
                else
                {
                    // In the mirror case, the mean runs from the first mark to the end, or over
                    // the whole list when the first mark is the final index. Example: 10 depths,
                    // first mark at 4 with depth 104 and last depth 110 give 6 / 5 = 1.2.
                    if (tempStep == zeroDepth)
                    {
                        if (resultDepthList.Count - 1 - indexes.First() == 0)
                        {
                            tempStep = (resultDepthList.Last() - resultDepthList.First()) / (double)(resultDepthList.Count - 1);
                        }
                        else
                        {
                            tempStep = (resultDepthList.Last() - resultDepthList[indexes.First()]) / (resultDepthList.Count - 1 - indexes.First());
                        }
                    }

                    if (tempStep >= zeroDepth && tempStep <= this.MaxStep)
                    {
                        for (int i = indexes.First() - 1; i >= 0; i--)
                        {
                            resultDepthList[i] = resultDepthList[i + 1] - tempStep;
                        }
                    }
                }
            }

            // The mark-adjusted list always goes through the full automatic correction, and that
            // result is returned.
            return AutoCorrectInner(new DepthCollection(resultDepthList));
        }

        /// <summary>
        /// Автоматическая корректировка.
        /// </summary>
        /// <returns>Признак корректировки.</returns>
        public CorrectionResult AutoCorrection()
        {
            return AutoCorrectInner(sourceDepths);
        }

        private CorrectionResult AutoCorrectInner(DepthCollection depths)
        {
            // выделяем монотонное множество
            List<IndexRange> monotone = new List<IndexRange>();
            int maxSet = 0;
            maxSet = CreateMonotoneSet(depths, monotone);

            // One run together with equal first and last depths gives no usable step, so the
            // depths are replaced by a uniform fill.
            if (monotone.Count == 1 && depths.First() == depths.Last())
            {
                Filling();
                return CorrectionResult.Uniform;
            }

            // A single run spanning every index already rises by at most MaxStep per sample. Only
            // equal neighbours are then corrected, and that method's result is returned (NoNeed
            // when there are none).
            if (monotone.Count == 1 && monotone[0].Start == 0 && monotone[0].End == depths.Count - 1)
            {
                this.resultDepths = depths;
                return CorrectionEqualDepths();
            }

            // Without a run of at least three samples there is no step to extend.
            if (monotone.Count == 0 || monotone[maxSet].Count < 3)
            {
                Filling();
                return CorrectionResult.Uniform;
            }

            List<Depth> calcDepths = depths.ToList();

            // вычисляем шаг логгирования по максимальному монотонному множеству
            Depth calcStep = (depths[monotone[maxSet].End] - depths[monotone[maxSet].Start]) / (monotone[maxSet].Count - 1);
            // calcStep is the mean step of the longest run. lastIndex tracks the end of the last
            // run joined going forward and starts at the longest run's end.
            int lastIndex = monotone[maxSet].End;

            // A later run is joined only if it starts at or above the current end depth. Example:
            // lastIndex 10 at depth 12.0, calcStep 0.2 and a run starting at 15 with depth 13.5
            // give a predicted depth of 12 + 0.2 * 6 = 13.2 and a jump of 0.3. That is below
            // MaxJump, so indexes 11 to 14 are filled with step 0.3.
            for (int i = maxSet + 1; i < monotone.Count; i++)
            {
                if (depths[monotone[i].Start] >= depths[lastIndex])
                {
                    ////если между кусками мощность меньше H_MAX
                    ////интерполируем зону
                    Depth tempJump = GetJumping(depths[lastIndex], depths[monotone[i].Start], monotone[i].Start - lastIndex + 1, calcStep);
                    // Any jump below MaxJump accepts the run, including a negative one. A rejected
                    // run leaves lastIndex in place, so a later accepted run interpolates across
                    // it.
                    if (tempJump < MaxJump)
                    {
                        InterpolateBetweenPoints(calcDepths, depths[lastIndex], lastIndex, depths[monotone[i].Start], monotone[i].Start);
                        lastIndex = monotone[i].End;
                    }
                } 
                else if (depths[monotone[i].End] >= depths[lastIndex])
                {
                    // A run that starts below the current end depth but reaches it is joined at
                    // its first sample at or above that depth, with no jump check.
                    int crossPoint = FindCrossPointFromStart(depths, lastIndex, monotone[i]);
                    InterpolateBetweenPoints(calcDepths, depths[lastIndex], lastIndex, depths[crossPoint], crossPoint);
                    lastIndex = monotone[i].End;
                }
            }

            // Everything after the last joined run is extrapolated from its end with calcStep,
            // overwriting the source values.
            for (int i = lastIndex + 1; i < calcDepths.Count; i++)
            {
                calcDepths[i] = depths[lastIndex] + calcStep * (i - lastIndex);
            }

            // The backward pass mirrors the forward one, starting from the longest run's start;
            // here the jump counts lastIndex minus the earlier run's End steps.
            lastIndex = monotone[maxSet].Start;

            for (int i = maxSet - 1; i >= 0; i--)
            {
                if (depths[monotone[i].End] <= depths[lastIndex])
                {
                    Depth tempJump = GetJumping(depths[monotone[i].End], depths[lastIndex], lastIndex - monotone[i].End, calcStep);
                    if (tempJump < MaxJump)
                    {
                        InterpolateBetweenPoints(calcDepths, depths[monotone[i].End], monotone[i].End, depths[lastIndex], lastIndex);
                        lastIndex = monotone[i].Start;
                    }
                }
                else if (depths[monotone[i].Start] <= depths[lastIndex])
                {
                    // The join point is the last sample of the earlier run at or below the current
                    // start depth.
                    int crossPoint = FindCrossPointFromEnd(depths, lastIndex, monotone[i]);

                    InterpolateBetweenPoints(calcDepths, depths[crossPoint], crossPoint, depths[lastIndex], lastIndex);

                    lastIndex = monotone[i].Start;
                }
            }

            // Everything before the first joined run is extrapolated backward with calcStep.
            for (int i = lastIndex - 1; i >= 0; i--)
            {
                calcDepths[i] = depths[lastIndex] - calcStep * (lastIndex - i);
            }

            resultDepths = new DepthCollection(calcDepths);

            // Equal neighbours left by the passes are spread out. Their result is discarded and
            // Corrected is returned.
            CorrectionEqualDepths();
            return CorrectionResult.Corrected;
        }

        private CorrectionResult CorrectionEqualDepths()
        {
            // The collection's own Step is used for a repeated group at the very end and is the
            // cap for every other group.
            Depth defaultStep = resultDepths.Step;

            int i = 0;

            CorrectionResult result = CorrectionResult.NoNeed;

            List<Depth> tempDepths = resultDepths.ToList();

            while (i < resultDepths.Count)
            {
                // Each group of equal consecutive depths gets the step (next distinct depth minus
                // group depth) / group Count, capped at the collection step. Example: 10, 10, 10,
                // 10.6 with Step 0.2 give 0.6 / 3 = 0.2 and become 10, 10.2, 10.4, 10.6. With 11.5
                // as the next depth, 0.5 is capped to 0.2, giving 10, 10.2, 10.4, 11.5.
                IndexRange equalIndexesSet = NextEqualDepths(i);

                if (equalIndexesSet.Count > 1)
                {
                    Depth newStep = defaultStep;

                    if (equalIndexesSet.End < resultDepths.Count - 1)
                    {
                        newStep = (resultDepths[equalIndexesSet.End + 1] - resultDepths[equalIndexesSet.Start]) / equalIndexesSet.Count;
                        if (newStep > defaultStep)
                        {
                            newStep = defaultStep;
                        }
                    }

                    for (int j = equalIndexesSet.Start + 1; j <= equalIndexesSet.End; j++)
                    {
                        tempDepths[j] = tempDepths[j - 1] + newStep;
                    }

                    result = CorrectionResult.Corrected;
                }

                // The search restarts at the group's End, which differs from its next neighbour,
                // so each group is found once. Equality is tested on resultDepths while the writes
                // go to tempDepths.
                i = equalIndexesSet.End;
            }

            // resultDepths is replaced only when at least one group was found.
            if (result == CorrectionResult.Corrected)
            {
                resultDepths = new DepthCollection(tempDepths);  
            }
            
            return result;
        }

        //возвращает следующие одинаковые глубины
        private IndexRange NextEqualDepths(int startDepthIndex)
        {
            // Returns the first group of equal consecutive depths at or after startDepthIndex,
            // extended while the next depth still matches.
            for (int nextDepthIndex = startDepthIndex; nextDepthIndex < resultDepths.Count - 1; nextDepthIndex++)
            {
                if (resultDepths[nextDepthIndex] == resultDepths[nextDepthIndex + 1])
                {
                    IndexRange equalDepths = new IndexRange(nextDepthIndex, nextDepthIndex + 1);
                    nextDepthIndex++;
                    for (; nextDepthIndex < resultDepths.Count - 1 && resultDepths[nextDepthIndex] == resultDepths[nextDepthIndex + 1]; nextDepthIndex++)
                    {
                        equalDepths.Count++;
                    }

                    return equalDepths;
                }
            }

            // When no group is left, a range at Count is returned; its End makes the caller's loop
            // stop.
            return new IndexRange(resultDepths.Count, resultDepths.Count);
        }

        private static int FindCrossPointFromStart(DepthCollection depths, int foundIndex, IndexRange indexRange)
        {
            // Returns the first index in the range whose depth reaches the reference depth, or the
            // range End if none does.
            for (int i = indexRange.Start; i <= indexRange.End; i++)
            {
                if (depths[i] >= depths[foundIndex])
                {
                    return i;
                }
            }

            return indexRange.End;
        }

        private static int FindCrossPointFromEnd(DepthCollection depths, int foundIndex, IndexRange indexRange)
        {
            // Returns the last index in the range whose depth is at or below the reference depth,
            // or the range Start if none is.
            for (int i = indexRange.End; i >= indexRange.Start; i--)
            {
                if (depths[i] <= depths[foundIndex])
                {
                    return i;
                }
            }

            return indexRange.Start;
        }

        private static void InterpolateBetweenPoints(List<Depth> calcDepths, Depth startDepth, int startIndex, Depth endDepth, int endIndex)
        {
            // Adjacent indexes leave nothing to fill. Otherwise the indexes strictly between the
            // two points get a straight line, and the endpoints are left untouched.
            if (endIndex - startIndex - 1 != 0)
            {
                Depth step = (endDepth - startDepth) / (endIndex - startIndex);

                for (int i = startIndex + 1; i < endIndex; i++)
                {
                    calcDepths[i] = startDepth + step * (i - startIndex);
                }
            }
        }

        private static Depth GetJumping(Depth startDepth, Depth endDepth, int count, Depth step)
        {
            // Gives how far endDepth lies above the depth predicted by count steps of size step
            // from startDepth.
            return endDepth - (startDepth + step * count);
        }

        private void Filling()
        {
            // The fill uses the source count, so the result has as many depths as the input.
            resultDepths = new DepthCollection(DefaultStart, DefaultStep, sourceDepths.Count);
        }

        /// <summary>
        /// Формирует монотонный набор глубин.
        /// </summary>
        /// <param name="depths">Источник.</param>
        /// <param name="indexes">Набор диапазонов.</param>
        /// <returns>Индекс монотонного множества.</returns>
        private int CreateMonotoneSet(DepthCollection depths, List<IndexRange> indexes)
        {
            // A run grows while each next depth lies inside possibleDepthInterval and rises by
            // between zero and MaxStep. Any other value closes the run and starts a new one at
            // that index. Single-sample runs are not stored, and ties keep the earliest longest
            // run. Example: 0, 0.2, 0.4, 50, 50.2, 50.4, 50.6 give runs 0 to 2 and 3 to 6, and 1
            // is returned.
            int from = 0;
            int to = 0;
            int maxSetIndex = 0;
            int maxSetCount = 0;

            for (int index = 1; index < depths.Count; index++)
            {
                if (possibleDepthInterval.Include(depths[index]) && depths[index] >= depths[index - 1] && depths[index] <= depths[index - 1] + this.MaxStep)
                {
                    to = index;
                }
                else
                {
                    if (to > from)
                    {
                        indexes.Add(new IndexRange(from, to));

                        if (to - from > maxSetCount)
                        {
                            maxSetCount = to - from;
                            maxSetIndex = indexes.Count - 1;
                        }
                    }

                    from = index;
                }
            }

            // Closes a run that reaches the last index.
            if (to > from)
            {
                indexes.Add(new IndexRange(from, to));

                if (to - from > maxSetCount)
                {
                    maxSetIndex = indexes.Count - 1;
                }
            }

            return maxSetIndex;
        }
    }
}
