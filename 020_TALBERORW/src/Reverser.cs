namespace TALBERO.RW
{
    public static class Reverser
    {
        /// <summary>
        /// Reverses the order of whole blocks of sampleCount values, keeping each block's inner
        /// order. With 6 values and sampleCount 2, blocks AB CD EF become EF CD AB. A sampleCount
        /// of zero throws on division; values left over beyond a multiple of sampleCount are
        /// counted from the end, so the blocks are measured from both ends independently.
        /// </summary>
        public static void Reverse(int sampleCount, TALBERO.Base.DoubleArray data)
        {
            // количество значений в массиве данных
            long count = data.Count;
            
            // количество оберток данных для данного файла
            long length = count / sampleCount;
            
            // количество оберток, в к-ром необходимо поменять местами значения
            long l2 = length / 2;
            
            // Only half the blocks are visited; an odd middle block stays in place.
            for (long i = 0; i < l2; i++)
            {
                // начало n оберток
                long index1 = i * sampleCount;
                
                // получаем очередные n значений векторов
                double[] values1 = data.GetValues(index1, sampleCount);
                
                // конец n оберток
                long index2 = count - (i + 1) * sampleCount;
                
                // получаем очередные n значений векторов
                double[] values2 = data.GetValues(index2, sampleCount);
                
                // устанавливаем n очередных значений векторов
                data.SetValues(index1, values2);

                // аналогично 
                data.SetValues(index2, values1);
            }
        }

        /// <summary>
        /// Reverses single values in place; with an odd count the middle value is untouched.
        /// </summary>
        public static void Reverse(TALBERO.Base.DoubleArray data)
        {
            // количество значений в массиве данных
            long count = data.Count;

            // количество значений, в к-ром необходимо поменять местами значения
            long l2 = count / 2;

            for (long i = 0; i < l2; i++)
            {
                var value = data[i];
                var index = count - i - 1;
                data[i] = data[index];
                data[index] = value;
            }
        }

       
    }
}
