/*
 * Supplies factories that back a stream object with a new temporary file, each paired with its
 * type by GetCreators. Path.GetTempFileName creates an empty file with a unique name, so
 * OpenOrCreate only opens that file.
 */
namespace TALBERO.Saving
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.MemoryMappedFiles;

    public static class StreamCreators
    {
        private static object CreateFileStream()
        {
            //Temporal file
            string name = Path.GetTempFileName();

            //Open or create mode
            FileMode mode = FileMode.OpenOrCreate;
            FileStream stream = new FileStream(name, mode);

            return stream;
        }

        private static object CreateMemoryMappedFile()
        {
            //Temporal file
            string path = Path.GetTempFileName();

            //Memory mapped file name
            string name = Path.GetFileNameWithoutExtension(path);

            //Open or create mode
            FileMode mode = FileMode.OpenOrCreate;

            // Capacity 1048576 is 1024 times 1024 bytes; since it exceeds the empty temp file, the
            // file on disk grows to that size. The map takes the temp file name without its
            // extension.
            MemoryMappedFile file = MemoryMappedFile.CreateFromFile(
                path,
                mode,
                name,
                1048576
            );

            return file;
        }

        public static List<Creator> GetCreators()
        {
            // Each call builds a new two-entry list, so one caller's changes don't reach another.
            return new List<Creator>() {
                new Creator(
                    typeof(FileStream),
                    new CreateFunction(CreateFileStream)
                ),
                new Creator(
                    typeof(MemoryMappedFile),
                    new CreateFunction(CreateMemoryMappedFile)
                )
            };
        }
    }	
}
