using System;
using System.Collections.Generic;

namespace TALBERO.Data
{
    /// <summary>
    /// Набор пользовательских интервалов, заданных упорядоченным списком граничных глубин.
    /// В классе предусмотрена возможность редактировать границы интервалов по координатам.
    /// </summary>
    public class DepthIntervalCollection
    {
        /// <summary>
        /// Список всех координат, их столько сколько интервалов плюс один
        /// </summary>
        private List<Depth> depths = null;

        /// <summary>
        /// Сортировка
        /// </summary>
        private void Sort()
        {
            if (depths == null || depths.Count < 2)
                return;
            depths.Sort();
        }

        /// <summary>
        /// Создает список глубин, если он отсутствует
        /// </summary>
        private void RecreateDepths()
        {
            if (depths == null)
                depths = new List<Depth>();
        }

        /// <summary>
        /// Убирает повторяющиеся координаты
        /// </summary>
        private void RemoveRepeated()
        {
            for (int i = depths.Count - 1; i >= 0; i--)
            {
                // An earlier occurrence at a lower index means this one is a repeat. The loop runs
                // backwards so removals do not shift indices still to be visited.
                if (depths.IndexOf(depths[i]) < i)
                    depths.RemoveAt(i);
            }
        }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public DepthIntervalCollection()
        {
            RecreateDepths();
        }

        /// <summary>
        /// Конструктор для использования при десериализации
        /// </summary>
        /// <param name="data"></param>
        public DepthIntervalCollection(List<Depth> data)
        {
            // The list is copied so later edits do not change the caller's list. A null data
            // throws here.
            depths = new List<Depth>(data);
            RemoveRepeated();
            Sort();
        }

        /// <summary>
        /// Добавление очередной глубины
        /// </summary>
        /// <param name="depth">добавляемый</param>
        /// <returns>true - если значение не дублируется</returns>
        public bool AddDepth(Depth depth)
        {
            // This checks the internal list, not the argument; the constructors always create the
            // list, so it is normally non-null.
            if (depths == null)
                throw new System.ArgumentException("depth==null");
            RecreateDepths();
            // A duplicate is rejected without being added, which keeps the boundaries unique.
            if (depths.IndexOf(depth) >= 0)
                return false;
            depths.Add(depth);
            Sort();
            return true;
        }
        /// <summary>
        /// Удаление глубины по ее индексу
        /// </summary>
        /// <param name="index">Индекс удаляемой глубины</param>
        /// <returns>Если глубина удалена, то true</returns>
        public bool DeleteDepth(int index)
        {
            if (depths == null)
                return false;
            if (index < 0 || index >= depths.Count)
                return false;
            depths.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Редактирование значения глубины
        /// </summary>
        /// <param name="index">Индекс заменяемой глубины</param>
        /// <param name="newValue">Новое значение глубины</param>
        /// <returns>true, если глубина изменена</returns>
        public bool EditDepth(int index, Depth newValue)
        {
            if (depths == null)
                return false;
            if (index < 0 || index >= depths.Count)
                return false;
            // Editing can create a duplicate; unlike AddDepth, no uniqueness check is done here.
            depths[index] = newValue;
            // Sorting after the edit means the edited value may move to a different index.
            Sort();
            return true;
        }

        /// <summary>
        /// Количество глубин
        /// </summary>
        public int DepthCount
        {
            get
            {
                if (depths == null)
                    return 0;
                return depths.Count;
            }
        }
        /// <summary>
        /// Количество интервалов
        /// </summary>
        public int IntervalCount
        {
            get
            {
                if (depths == null)
                    return 0;
                // Intervals count as boundaries minus one, so a single boundary gives zero
                // intervals rather than -1.
                if (depths.Count == 0)
                    return 0;
                return depths.Count - 1;
            }
        }
        /// <summary>
        /// Получить глубину по индексу
        /// </summary>
        /// <param name="index">Индекс глубины</param>
        /// <returns></returns>
        public Depth? Depths(int index)
        {
            if (depths == null)
                return null;
            if (index < 0 || index >= depths.Count)
                return null;
            return depths[index];
        }
        /// <summary>
        /// Получить интервал по индексу
        /// </summary>
        /// <param name="index">Индекс интервала</param>
        /// <returns></returns>
        public DepthInterval Intervals(int index)
        {
            if (depths == null || depths.Count < 2)
                return null;
            // Interval indices start at 1: interval i lies between boundaries i-1 and i.
            if (index < 1 || index >= depths.Count)
                return null;
            return new DepthInterval(depths[index - 1], depths[index]);
        }
        /// <summary>
        /// Определяет индекс интервала по искомой глубине
        /// </summary>
        /// <param name="value">Искомая глубина</param>
        /// <returns>Индекс интервала</returns>
        public int IntervalOf(Depth value)
        {
            int count = IntervalCount;

            // Returns an index starting at 1, or -1 when no interval holds the value. A value on a
            // shared boundary matches the upper interval first.
            for (int i = 1; i <= count; i++)
                if (depths[i - 1] <= value && depths[i] >= value)
                    return i;
            return -1;
        }

        /// <summary>
        /// gets/sets depth by index
        /// </summary>
        public Depth this[int index]
        {
            get
            {
                return depths[index];
            }
            set
            {
                // An out-of-range index in the setter is ignored silently, while the getter
                // throws.
                EditDepth(index, value);
            }
        }
    }
}
