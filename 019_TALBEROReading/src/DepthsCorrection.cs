using System;
using System.Collections.Generic;
using System.Linq;
using TALBERO.Data;
using TALBERO.Base.Structures;

namespace TALBERO.Reading
{
	/// <summary>
	/// Исправляет глубины перед записью в файлы с данными.
	/// </summary>
	/// <threadsafety static="true" instance="false"/>
	/// <remarks>
	/// <para>Создайте объект <see cref="DepthsCorrection"/> передав в конструктор глубины, которые нужно исправить.
	/// Используйте функцию <see cref="CorrectByMarks"/> для исправления глубин по установленным пользователем меткам.
	/// </para>
	/// </remarks>
	public class DepthsCorrection
	{
		/// <summary>
		/// Исходные глубины.
		/// </summary>
		private readonly DepthCollection sourceDepths;

		/// <summary>
		/// Исправленные глубины
		/// </summary>
		private DepthCollection resultDepths;

		/// <summary>
		/// Возможные значения глубин согласно устройству регистрации
		/// </summary>
		private DepthInterval possibleDepthInterval = new DepthInterval(new Depth(-10000), new Depth(1000000));

		/// <summary>
		/// Инициализирует объект класса <see cref="DepthsCorrection"/>.
		/// </summary>
		/// <param name="sourceDepths">
		/// Исходные исходные глубины для исправления.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="sourceDepths"/> - значение равно <see langword="null"/>.
		/// </exception>
		public DepthsCorrection(DepthCollection sourceDepths)
		{
			if (sourceDepths == null)
			{
				throw new ArgumentNullException("sourceDepths");
			}

			this.sourceDepths = sourceDepths;
			this.MaxStep = new Depth(2);
			this.MaxJump = new Depth(10);
			this.DefaultStart = new Depth(0);
			this.DefaultStep = new Depth(0.2);
		}

		/// <summary>
		/// Получает или устанавливает максимально допустимый разрыв между двумя последовательными глубинами.
		/// </summary>
		public Depth MaxStep
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или устанавливает максимально допустимый разрыв между заполненным <see cref="DepthInterval"/> и новым <see cref="DepthInterval"/>.
		/// </summary>
		public Depth MaxJump
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или устанавливает начальную глубину по умолчанию.
		/// </summary>
		public Depth DefaultStart
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или устанавливает размер шага по умолчанию.
		/// </summary>
		public Depth DefaultStep
		{
			get;
			set;
		}

		/// <summary>
		/// Получает исправленные глубины.
		/// </summary>
		public DepthCollection ResultDepths
		{
			get
			{
				return this.resultDepths;
			}
		}

		/// <summary>
		/// Определяет тип глубин. 
		/// </summary>
		/// <param name="depths">Глубины.</param>
		/// <returns><see cref="LoggingDirection"/>.</returns>
		public static LoggingDirection GetDirection(IList<Depth> depths)
		{
			// Fewer than two readings give no pairs to compare, so the direction stays Unknown.
			if (depths.Count < 2)
			{
				return LoggingDirection.Unknown;
			}

			int countUp = 0;
			int countDown = 0;
			int countEqual = 0;

			for (int i = 1; i < depths.Count; i++)
			{
				// A depth that falls from one reading to the next counts as moving up; equal
				// neighbours go to countEqual and drop out of the vote.
				if (depths[i] < depths[i - 1])
				{
					countUp++;
				}
				else if (depths[i] > depths[i - 1])
				{
					countDown++;
				}
				else
				{
					countEqual++;
				}
			}

			LoggingDirection direction = LoggingDirection.Unknown;
			// A direction wins only if at least four fifths of the non-equal readings agree.
			// Integer division: for 11 readings with 1 equal pair, 4 * 10 / 5 = 8 falling steps
			// are needed.
			if (countUp > 0 && countUp >= 4 * (depths.Count - countEqual) / 5)
			{
				direction = LoggingDirection.BottomToTop;
			}
			else if (countDown > 0 && countDown >= 4 * (depths.Count - countEqual) / 5)
			{
				direction = LoggingDirection.TopToBottom;
			}

			return direction;
		}

		/// <summary>
		/// Исправляет глубины по установленным пользователем меткам.
		/// </summary>
		/// <param name="marks">Метки.
		/// Длина длжна совпадать с длиной <see cref="sourceDepths"/></param>
		/// <param name="isDirectionUp">
		/// Текущее направление регистрации (направление от подошвы к кровле):
		/// <c>true</c>, если снизу вверх;
		/// <c>false</c>, сверху вниз.</param>
		/// <returns>Исправленные глубины.</returns>
		/// <exception cref="ArgumentNullException">
		/// Параметр <paramref name="marks"/> имеет значение <see langword="null"/>.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// Длина параметра <paramref name="marks"/> не равна длине свойства <see cref="sourceDepths"/>.
		/// </exception>
		public DepthsCorrectionResult CorrectByMarks(bool[] marks, bool isDirectionUp)
		{
			if (marks == null)
			{
				throw new ArgumentNullException("marks");
			}

			// Each mark must line up with one source depth by index.
			if (marks.Length != sourceDepths.Count)
			{
				throw new ArgumentException("marks.Length != sourceDepths.Count");
			}

			List<int> indexes = new List<int>();
			for (int i = 0; i < marks.Length; i++)
			{
				if (marks[i])
				{
					indexes.Add(i);
				}
			}

			List<Depth> ds = this.sourceDepths.ToList();
			// With two or fewer readings, or no marks, the marked pass is skipped and only the
			// automatic correction runs.
			if (ds.Count > 2 && indexes.Count > 0)
			{
				Depth step = new Depth(0);
				Depth stepNext = step;

				for (int i = 1; i < indexes.Count; i++)
				{
					Depth curStep = (this.sourceDepths[indexes[i]] - this.sourceDepths[indexes[i - 1]]) / (indexes[i] - indexes[i - 1]);
					// A span between two marks is used only if its mean step is between zero and
					// MaxStep; a falling or too large span is left untouched.
					if (curStep >= step && curStep <= this.MaxStep)
					{
						// Going up, the last accepted span sets the step used past the final mark;
						// going down, the first accepted span sets it.
						if (isDirectionUp || stepNext == step)
						{
							stepNext = curStep;
						}

						for (int j = indexes[i - 1] + 1; j < indexes[i]; j++)
						{
							// Readings between two marks are rebuilt linearly from the earlier
							// mark. Marks at 2 (10.0) and 5 (10.6) give 10.2 and 10.4 at indexes 3
							// and 4.
							ds[j] = this.sourceDepths[indexes[i - 1]] + curStep * (j - indexes[i - 1]);
						}
					}
				}

				if (isDirectionUp) // если идем снизу вверх
				{
					// Zero here means no span was accepted, including the single-mark case, so the
					// step falls back to an average over the readings.
					if (stepNext == step) // нам до сих пор не удалось определить шаг
					{
						// если индекс 0 входит в limitPositionMarksIndex, то вычисляем шаг как дельту между первой и второй отметками
						// иначе вычисляем шаг как среднее значение между индексами 0 и последней отметки
						if (indexes.Last() == 0)
						{
							stepNext = (ds.Last() - ds.First()) / (ds.Count - 1);
						}
						else
						{
							stepNext = (ds[indexes.Last()] - ds[0]) / (indexes.Last());
						}
					}

					if (stepNext >= step && stepNext <= this.MaxStep)
					{
						// Going up, readings after the last mark are extended forward from it with
						// the chosen step.
						for (int i = indexes.Last() + 1; i < ds.Count; i++)
						{
							ds[i] = ds[i - 1] + stepNext;
						}
					}
				}
				else
				{
					if (stepNext == step) // нам до сих пор не удалось определить шаг
					{
						// если индекс ds.Count - 1 входит в limitPositionMarksIndex, то вычисляем шаг как дельту между последней и предпоследней отметками
						// иначе вычисляем шаг как среднее значение между первой отметкой и ds.Count - 1
						if (ds.Count - 1 - indexes.First() == 0)
						{
							stepNext = (ds.Last() - ds.First()) / (ds.Count - 1);
						}
						else
						{
							stepNext = (ds.Last() - ds[indexes.First()]) / (ds.Count - 1 - indexes.First());
						}
					}

					if (stepNext >= step && stepNext <= this.MaxStep)
					{
						// Going down, readings before the first mark are extended backward from it
						// with the chosen step.
						for (int i = indexes.First() - 1; i >= 0; i--)
						{
							ds[i] = ds[i + 1] - stepNext;
						}
					}
				}
			}

			// The marked result still goes through the automatic correction, so gaps and repeats
			// left outside the marks are handled there.
			return this.AutoCorrectInner(new DepthCollection(ds));
		}

		/// <summary>
		/// Исправляет глубины по автоматически.
		/// </summary>
		public DepthsCorrectionResult AutoCorrection()
		{
			return this.AutoCorrectInner(this.sourceDepths);
		}

		/// <summary>
		/// Исправляет глубины по автоматически.
		/// </summary>
		private DepthsCorrectionResult AutoCorrectInner(DepthCollection depths)
		{
			List<IndexRange> monotoneSetIndexRange = new List<IndexRange>();

			// Splits the depths into runs that rise by at most MaxStep per reading and returns the
			// index of the longest run.
			int maxMonotoneIndex = CreateMonotoneSet(depths, monotoneSetIndexRange);

			// если глубины равны
			if (monotoneSetIndexRange.Count == 1 && depths.First() == depths.Last())
			{
				// A single run with equal first and last depth has no usable step, so default
				// depths are generated instead.
				this.Filling();
				return DepthsCorrectionResult.Filling;
			}

			// если множестве один элемент и он покрывает все исходные глубины
			if (monotoneSetIndexRange.Count == 1 && monotoneSetIndexRange[0].Start == 0 && monotoneSetIndexRange[0].End == depths.Count - 1)
			{
				// A single run covering every reading needs only repeated values spread out.
				this.resultDepths = depths;
				return this.CorrectionEqualDepths();
			}

			// если вариантов для исправления слишком мало
			if (monotoneSetIndexRange.Count == 0 || monotoneSetIndexRange[maxMonotoneIndex].Count < 3)
			{
				// With no run, or a longest run under three points, there is too little data to
				// trust a step.
				this.Filling();
				return DepthsCorrectionResult.Filling;
			}

			List<Depth> calcDepths = depths.ToList();

			// вычисляем начальный шаг между максимальным станумалом нашего сета
			Depth step = (depths[monotoneSetIndexRange[maxMonotoneIndex].End] - depths[monotoneSetIndexRange[maxMonotoneIndex].Start]) / (monotoneSetIndexRange[maxMonotoneIndex].Count - 1);

			int lastFoundIndex = monotoneSetIndexRange[maxMonotoneIndex].End;

			// Forward pass: each later run is joined to the last accepted point if its start is
			// not below it and the gap beyond the expected step stays under MaxJump; other runs
			// are overwritten by interpolation or extrapolation.
			for (int i = maxMonotoneIndex + 1; i < monotoneSetIndexRange.Count; i++)
			{
				// если найденный интервал больше потенциально возможного
				if (depths[monotoneSetIndexRange[i].Start] >= depths[lastFoundIndex])
				{
					Depth jumping = GetJumping(depths[lastFoundIndex], depths[monotoneSetIndexRange[i].Start], monotoneSetIndexRange[i].Start - lastFoundIndex + 1, step);

					// если разрыв между интервалами в пределах допустимого (по настройке MaxJump)
					if (jumping < this.MaxJump)
					{
						InterpolateBetweenPoints(calcDepths, depths[lastFoundIndex], lastFoundIndex, depths[monotoneSetIndexRange[i].Start], monotoneSetIndexRange[i].Start);
						lastFoundIndex = monotoneSetIndexRange[i].End;
					}
				}
				else if (depths[monotoneSetIndexRange[i].End] >= depths[lastFoundIndex])
				{
					// если найденный интервал пересекает потенциально возможный
					int foundedCrossPoint = FindCrossPointFromStart(depths, lastFoundIndex, monotoneSetIndexRange[i]);
					InterpolateBetweenPoints(calcDepths, depths[lastFoundIndex], lastFoundIndex, depths[foundedCrossPoint], foundedCrossPoint);
					lastFoundIndex = monotoneSetIndexRange[i].End;
				}
			}

			// Readings after the last accepted point are extrapolated with the step.
			for (int i = lastFoundIndex + 1; i < calcDepths.Count; i++)
			{
				calcDepths[i] = depths[lastFoundIndex] + step * (i - lastFoundIndex);
			}

			lastFoundIndex = monotoneSetIndexRange[maxMonotoneIndex].Start;

			// Backward pass mirrors the forward one, working from the start of the longest run
			// toward index 0.
			for (int i = maxMonotoneIndex - 1; i >= 0; i--)
			{
				// если найденный интервал больше потенциально возможного
				if (depths[monotoneSetIndexRange[i].End] <= depths[lastFoundIndex])
				{
					Depth jumping = GetJumping(depths[monotoneSetIndexRange[i].End], depths[lastFoundIndex], lastFoundIndex - monotoneSetIndexRange[i].End, step);

					// если разрыв между интервалами в пределах допустимого (по настройке MaxJump)
					if (jumping < this.MaxJump)
					{
						InterpolateBetweenPoints(calcDepths, depths[monotoneSetIndexRange[i].End], monotoneSetIndexRange[i].End, depths[lastFoundIndex], lastFoundIndex);
						lastFoundIndex = monotoneSetIndexRange[i].Start;
					}
				}
				else if (depths[monotoneSetIndexRange[i].Start] <= depths[lastFoundIndex])
				{
					// если найденный интервал пересекает потенциально возможный
					int foundedCrossPoint = FindCrossPointFromEnd(depths, lastFoundIndex, monotoneSetIndexRange[i]);
					InterpolateBetweenPoints(calcDepths, depths[foundedCrossPoint], foundedCrossPoint, depths[lastFoundIndex], lastFoundIndex);
					lastFoundIndex = monotoneSetIndexRange[i].Start;
				}
			}

			for (int i = lastFoundIndex - 1; i >= 0; i--)
			{
				calcDepths[i] = depths[lastFoundIndex] - step * (lastFoundIndex - i);
			}

			this.resultDepths = new DepthCollection(calcDepths);
			// Repeats produced by interpolation are spread out; the result is reported as
			// Correction whatever this returns.
			this.CorrectionEqualDepths();
			return DepthsCorrectionResult.Correction;
		}

		/// <summary>
		/// Исправляет глубины auto-коррекция.
		/// </summary>
		private DepthsCorrectionResult CorrectionEqualDepths()
		{
			// The collection's Step caps the step used to spread out a run of equal depths.
			Depth maxStep = this.resultDepths.Step;
			int i = 0;
			DepthsCorrectionResult depthsCorrectionResult = DepthsCorrectionResult.NoCorrection;

			List<Depth> resultList = this.resultDepths.ToList();

			while (i < this.resultDepths.Count)
			{
				IndexRange indexResult = this.NextEqualDepths(i);

				if (indexResult.Count > 1)
				{
					Depth currentstep = maxStep;
					if (indexResult.End < this.resultDepths.Count - 1)
					{
						// The step is spread so the run climbs toward the next distinct depth; a
						// run at the end of the data uses the cap.
						currentstep = (this.resultDepths[indexResult.End + 1] - this.resultDepths[indexResult.Start]) / (indexResult.Count);

						if (currentstep > maxStep)
						{
							currentstep = maxStep;
						}
					}

					for (int j = indexResult.Start + 1; j <= indexResult.End; j++)
					{
						resultList[j] = resultList[j - 1] + currentstep;
					}

					depthsCorrectionResult = DepthsCorrectionResult.Correction;
				}

				// Continuing from End, which is in the returned range, makes the next search start
				// on the last repeat.
				i = indexResult.End;
			}

			if (depthsCorrectionResult == DepthsCorrectionResult.Correction)
			{
				this.resultDepths = new DepthCollection(resultList);
			}

			return depthsCorrectionResult;
		}

		/// <summary>
		/// Возвращает диапазон равных значений начиная с индекса <paramref name="startDepthIndex"/>.
		/// </summary>
		/// <param name="startDepthIndex">Начальный индекс</param>
		/// <returns>Диапазон равных значений.</returns>
		private IndexRange NextEqualDepths(int startDepthIndex)
		{
			for (int i = startDepthIndex; i < this.resultDepths.Count - 1; i++)
			{
				if (this.resultDepths[i] == this.resultDepths[i + 1])
				{
					IndexRange returnIndex = new IndexRange(i, i + 1);

					i++;

					while (i < this.resultDepths.Count - 1 && this.resultDepths[i] == this.resultDepths[i + 1])
					{
						returnIndex.Count++;
						i++;
					}

					return returnIndex;
				}
			}

			// A range at Count signals no repeats and ends the caller's loop.
			return new IndexRange(this.resultDepths.Count, this.resultDepths.Count);
		}

		/// <summary>
		/// Находит точку пересечения <paramref name="indexRange"/> с <paramref name="foundIndex"/>.
		/// </summary>
		/// <returns>Индекс исходного набора, который пересекается ходящимся в наборе шагом.</returns>
		private static int FindCrossPointFromStart(DepthCollection depths, int foundIndex, IndexRange indexRange)
		{
			for (int i = indexRange.Start; i <= indexRange.End; i++)
			{
				if (depths[i] >= depths[foundIndex])
				{
					return i;
				}
			}

			return indexRange.End;
		}

		/// <summary>
		/// Находит точку пересечения <paramref name="indexRange"/> с <paramref name="foundIndex"/>.
		/// Начинает поиск с конца, т.е. с индекса <see cref="IndexRange.End"/>
		/// </summary>
		/// <returns>Индекс исходного набора, который пересекается ходящимся в наборе шагом.</returns>
		private static int FindCrossPointFromEnd(DepthCollection depths, int foundIndex, IndexRange indexRange)
		{
			for (int i = indexRange.End; i >= indexRange.Start; i--)
			{
				if (depths[i] <= depths[foundIndex])
				{
					return i;
				}
			}

			return indexRange.Start;
		}

		/// <summary>
		/// Интерполируем между точками <paramref name="startDepth"/> и <paramref name="endDepth"/> значения с индексами <paramref name="startIndex"/> и <paramref name="endIndex"/> соответственно.
		/// </summary>
		private static void InterpolateBetweenPoints(List<Depth> calcDepths, Depth startDepth, int startIndex, Depth endDepth, int endIndex)
		{
			// Adjacent indexes have nothing between them to fill.
			if (endIndex - startIndex - 1 != 0)
			{
				Depth diff = (endDepth - startDepth) / (endIndex - startIndex);
				for (int i = startIndex + 1; i < endIndex; i++)
				{
					calcDepths[i] = startDepth + diff * (i - startIndex);
				}
			}
		}

		/// <summary>
		/// Возвращает разрыв между точками.
		/// </summary>
		/// <param name="startDepth">Стартовая глубина.</param>
		/// <param name="endDepth">Конечная глубина.</param>
		/// <param name="count">Количество точек, которые должны ему быть.</param>
		/// <param name="step">Шаг предварительный.</param>
		/// <returns>Разрыв</returns>
		private static Depth GetJumping(Depth startDepth, Depth endDepth, int count, Depth step)
		{
			// Positive when the end depth lies beyond where count steps from the start would land.
			return endDepth - (startDepth + step * count);
		}

		/// <summary>
		/// Заполняет метод начальными <see cref="DefaultStart"/> и шагом <see cref="DefaultStep"/>
		/// </summary>
		private void Filling()
		{
			// Ignores the source values but keeps their count, so the result stays aligned with
			// the data.
			this.resultDepths = new DepthCollection(this.DefaultStart, this.DefaultStep, this.sourceDepths.Count);
		}

		/// <summary>
		/// Создает множество монотонных значений.
		/// </summary>
		/// <param name="indexes">Результат - множество монотонных значений.</param>
		/// <returns>Индекс в монотонном множестве с максимальным количеством точек.</returns>
		private int CreateMonotoneSet(DepthCollection depths, List<IndexRange> indexes)
		{
			int indexStart = 0;
			int indexFinish = 0;
			int maxIndex = 0;
			int maxValue = 0;

			for (int i = 1; i < depths.Count; i++)
			{
				// A reading stays in the current run only if it lies in the device's possible
				// range and rises by zero to MaxStep from the previous one.
				if (this.possibleDepthInterval.Include(depths[i]) && depths[i] >= depths[i - 1] && depths[i] <= depths[i - 1] + this.MaxStep)
				{
					indexFinish = i;
				}
				else
				{
					// A run needs at least two points to be recorded.
					if (indexFinish > indexStart)
					{
						indexes.Add(new IndexRange(indexStart, indexFinish));
						if (indexFinish - indexStart > maxValue)
						{
							maxValue = indexFinish - indexStart;
							maxIndex = indexes.Count - 1;
						}
					}

					indexStart = i;
				}
			}

			if (indexFinish > indexStart)
			{
				indexes.Add(new IndexRange(indexStart, indexFinish));
				// maxValue is not updated here, since no later comparison uses it.
				if (indexFinish - indexStart > maxValue)
				{
					maxIndex = indexes.Count - 1;
				}
			}

			return maxIndex;
		}
	}
}
