using System;

namespace TALBERO.Base
{
    /// <summary>
    /// Хранит целочисленный массив неограниченного размера на жесткий диск.
    /// </summary>
    public class HugeArrayInt : HugeArray<int>
    {
        /// <summary>
        /// Passed to the base constructor; it matches the four bytes BitConverter uses for an
        /// Int32.
        /// </summary>
        private const int VALUES_IN_A_BYTE = 4;

        protected override int Convert(Byte[] buffer)
        {
            // Reads only the first four bytes, and a shorter buffer makes BitConverter throw. Byte
            // order is the machine's, as reported by BitConverter.IsLittleEndian.
            Int32 R = BitConverter.ToInt32(buffer, 0);
            return R;
        }

        protected override int[] ConvertToArray(Byte[] buffer)
        {
            // Trailing bytes that do not fill a whole element are dropped: 10 bytes give 2 values.
            Int32 array_length = buffer.Length / elementSize;
            Int32[] values = new Int32[array_length];
            for (Int32 i = 0; i < array_length; ++i)
            {
                Int32 R = BitConverter.ToInt32(buffer, i * elementSize);
                values[i] = R;
            }
            return values;
        }

        protected override Byte[] Convert(int value)
        {
            Byte[] bytes = BitConverter.GetBytes(value);
            return bytes;
        }

        protected override Byte[] Convert(int[] data)
        {
            // The output is data.Length * elementSize bytes, laid out in the order ConvertToArray
            // reads them. Empty input gives an empty array.
            Int32 dataSize = data.Length * elementSize;
            Byte[] bytes = new Byte[dataSize];
            for (Int32 i = 0; i < data.Length; ++i)
            {
                Byte[] tempBytes = BitConverter.GetBytes(data[i]);
                tempBytes.CopyTo(bytes, i * elementSize);
            }
            return bytes;
        }

        /// <summary>
        /// The flag is not read; this overload only runs the base parameterless constructor.
        /// </summary>
        public HugeArrayInt(Boolean notInitialized) { }

        /// <summary>
        /// Создает экземпляр класса со временном файлом.
        /// </summary>
        public HugeArrayInt()
            : base(VALUES_IN_A_BYTE) { }

        /// <summary>
        /// Создает экземпляр класса с сохранением файла по указаному пути.
        /// </summary>
        /// <param name="path">Путь до файла.</param>
        public HugeArrayInt(string path)
            : base(VALUES_IN_A_BYTE, path) { }

        /// <summary>
        /// Создает экземпляр класса с сохранением по указаному пути.
        /// </summary>
        /// <param name="path">Путь до файла.</param>
        /// <param name="filePersist">Метод доступа к файлу.</param>
        public HugeArrayInt(string path, HugeArrayFilePersist filePersist)
            : base(VALUES_IN_A_BYTE, path, filePersist) { }
    }
}
