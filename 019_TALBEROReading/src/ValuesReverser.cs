using TALBERO.Base;

namespace TALBERO.Reading
{
	public static class ValuesReverser
	{
		// Разворачивает данные в каждом массиве, каждый из которых состоит
		// из sampleCount дробных полей, отдельно. Всего массива в каждом
		// data.Count / sampleCount. 
		public static void Reverse(int sampleCount, DoubleArray data)
		{
			// Whole blocks of sampleCount values are swapped end for end, and the order of values
			// inside each block stays as it was. For example, with 6 values and sampleCount 2,
			// blocks AB CD EF become EF CD AB.
			long valuesCount = data.Count;
			// A remainder that does not fill a whole block is ignored by the division. In that
			// case the last block is taken from the true end of the data, so the blocks are not
			// aligned with the start. A sampleCount of 0 throws DivideByZeroException.
			long arraysCount = valuesCount / sampleCount;
			long arraysCount2 = arraysCount / 2;
			for (long arrayIdx = 0; arrayIdx < arraysCount2; arrayIdx++)
			{
				long startIdx = arrayIdx * sampleCount;
				double[] valuesLeftArray = data.GetValues(startIdx, sampleCount);
				long startIdx2 = (valuesCount - (arrayIdx + 1) * sampleCount);
				double[] valuesRightArray = data.GetValues(startIdx2, sampleCount);
				data.SetValues(startIdx, valuesRightArray);
				data.SetValues(startIdx2, valuesLeftArray);
			}
		}

		// Разворачивает данные в массиве data, состоящем из дробных чисел 
		// с каждым числом, как с отдельным элементом массива.
		public static void Reverse(DoubleArray data)
		{
			long valuesCount = data.Count;
			// With an odd count the middle value stays where it is.
			long valuesCount2 = valuesCount / 2;
			for (long valueIdx = 0; valueIdx < valuesCount2; valueIdx++)
			{
				double leftValue = data[valueIdx];
				long rightValueIdx = valuesCount - valueIdx - 1;
				data[valueIdx] = data[rightValueIdx];
				data[rightValueIdx] = leftValue;
			}
		}
	}
}
