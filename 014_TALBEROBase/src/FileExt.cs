using System;
using System.IO;

namespace TALBERO.Base
{
    /// <summary>
    /// Предоставляет методы для работы с файлами.
    /// </summary>
    public static class FileExt
    {
        /// <summary>
        /// Определяет, существует ли заданный файл.
        /// </summary>
        /// <param name="filePath">Путь к файлу для проверки.</param>
        /// <returns><see langword="true"/> если вызывающий объект имеет захваченные
        /// разрешения на чтение для файлов; в противном случае — <see langword="false"/>.</returns>
        public static Boolean Exists(String filePath)
        {
            // File.Exists returns false instead of throwing for a missing file, an invalid path,
            // or a file the caller cannot read.
            return File.Exists(filePath);
        }

        /// <summary>
        /// Сравнивает содержание двух файлов.
        /// </summary>
        /// <param name="filePath1">Путь к сравниваемому файлу.</param>
        /// <param name="filePath2">Путь к сравниваемому файлу.</param>
        /// <returns><see langword="true"/> если файлы не совпадают; 
        /// в противном случае — <see langword="false"/>.</returns>
        public static Boolean IsFilesDiffer(String filePath1, String filePath2)
        {
            // Different lengths settle the answer without reading the files. FileInfo.Length
            // throws if either file is missing.
            if (new FileInfo(filePath1).Length != new FileInfo(filePath2).Length)
            {
                return true;
            }
            // Both files are read in 1 MB blocks.
            Byte[] bytes = new Byte[Constants.MB];
            Byte[] sourceBytes = new Byte[Constants.MB];
            Int32 bytesReaded;
            using (FileStream file = File.OpenRead(filePath1))
            {
                using (FileStream sourceFile = File.OpenRead(filePath2))
                {
                    while (true)
                    {
                        bytesReaded = file.Read(bytes, 0, Constants.MB);
                        sourceFile.Read(sourceBytes, 0, Constants.MB);
                        // Reaching the end of the first file with no mismatch means equal content,
                        // since the lengths already matched.
                        if (bytesReaded == 0)
                        {
                            return false;
                        }
                        for (Int32 i = 0; i < bytesReaded; ++i)
                        {
                            if (bytes[i] != sourceBytes[i])
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
    }
}
