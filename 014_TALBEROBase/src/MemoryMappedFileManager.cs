using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;

namespace TALBERO.Base
{
  /// <summary>
  /// Manager manages size of streams and prevents a memory overflow
  /// </summary>
  public static class MemoryMappedFileManager
  {
    /// <summary>
    /// Save the offset and a stream linked to the mapped file's view
    /// </summary>
    internal class OffsetAndStream
    {
      internal OffsetAndStream(long offset, MemoryMappedViewStream stream)
      {
        Offset = offset;
        Stream = stream;
      }

      internal long Offset { get; set; }

      internal MemoryMappedViewStream Stream { get; set; }
    }

    /// <summary>
    /// Save path and length of mapped file
    /// </summary>
    internal class PathAndLength
    {
      internal PathAndLength(string path)
      {
        Path = path;

        FileInfo fi = new FileInfo(path);

        Length = fi.Length;
      }

      internal string Path { get; set; }

      internal long Length { get; set; }
    }

    /// <summary>
    /// Save path, length and list of OffsetAndStream objects
    /// </summary>
    internal class PathAndLengthAndStreams
    {
      internal PathAndLengthAndStreams(string filePath)
      {
        PathAndLength = new PathAndLength(filePath);

        OffsetsAndStreams = new List<OffsetAndStream>();
      }

      internal PathAndLength PathAndLength;

      internal List<OffsetAndStream> OffsetsAndStreams { get; set; }
    }

    /// <summary>
    /// Default physical memory size for view
    /// </summary>
    static int defaultSize = 33554432;

    /// <summary>
    /// Expanded file size
    /// </summary>
    static int expandedSize = Constants.MB;

    /// <summary>
    /// Maximum size of memory streams in bytes. It cannot be changed during runtime
    /// </summary>
    static long maxStreamsSize = 419430400; // 400 MB

    /// <summary>
    /// The current size of memory streams
    /// </summary>
    static long streamsSize = 0;

    /// <summary>
    /// Maximum count of memory mapped files
    /// </summary>
    static long maxFilesCount = 1000;

    /// <summary>
    /// Fraction of the measured free memory that view streams may take, e.g. 0.2 of 2 GB available
    /// gives a 400 MB budget.
    /// </summary>
    static float percentAtAvailableMemory = 0.2f;

    /// <summary>
    /// Address space of a 32-bit process, 2^31 = 2147483648 bytes, used to estimate how much
    /// virtual memory remains.
    /// </summary>
    static long twoGB = (long)Math.Pow(2, 31);

    /// <summary>
    /// Dictionary of memory mapped files and PathAndLengthAndStreams objects
    /// </summary>
    static Dictionary<MemoryMappedFile, PathAndLengthAndStreams> filesAndStreams =
      new Dictionary<MemoryMappedFile, PathAndLengthAndStreams>();

    /// <summary>
    /// Dictionary of memory mapped files and paths
    /// </summary>
    static Dictionary<MemoryMappedFile, PathAndLength> unusedFiles =
      new Dictionary<MemoryMappedFile, PathAndLength>();

    /// <summary>
    /// Calculate sizes of maximum streams size, depending of whether the process is 64-bit or 32-bit.
    /// For 64-bit process no calculation is performed because a maximum memory mapped file size 
    /// is unlimited.
    /// </summary>
    private static void CalculateSizes()
    {
      // Check whether the process is 64-bit or 32-bit
      if (Environment.Is64BitProcess)
      {
        // We'll not work with a virtual memory limit, because of it equal 8TB, so we'll work with a physical usage
        using (PerformanceCounter gcPerfCounter =
          new PerformanceCounter("Memory", "Available Bytes"))
        {
          // The budget is recomputed on every Create, Open, ExpandFile and ClearAll, so it follows
          // the memory free at that moment; with 1 GB available it becomes about 200 MB.
          maxStreamsSize = Convert.ToInt64(gcPerfCounter.NextValue() * percentAtAvailableMemory);
        }
      }
      else
      {
        // This can be small or negative when the process already uses most of its address space; a
        // budget of zero or less makes every later size check call DeleteStreams.
        long availableMemory = twoGB - Process.GetCurrentProcess().VirtualMemorySize64;

        maxStreamsSize = Convert.ToInt64(availableMemory * percentAtAvailableMemory);
      }
    }

    /// <summary>
    /// Create a new memory mapped file with a temp path
    /// </summary>
    /// <returns>New memory mapped file</returns>
    public static MemoryMappedFile Create()
    {
      // All bookkeeping on filesAndStreams, unusedFiles and streamsSize is done under this lock;
      // GetPath, GetLength and IsClosed read them without it.
      lock (filesAndStreams)
      {
        CalculateSizes();

        if (streamsSize >= maxStreamsSize)
          DeleteStreams();

        // At 1000 mapped files the first file in dictionary order is closed and moved to
        // unusedFiles before the new one is added.
        if (filesAndStreams.Count == maxFilesCount) MoveFileFromUsedToUnused();

        // New created file
        MemoryMappedFile newFile = null;
        MemoryMappedFile file = null;

        try
        {
          // Temp file to disk (!!! do not use asp.net method. it does not get the path that is not accessible for everyone)
          string tempFilePath = Path.GetTempFileName();

          // Name of memory mapped file 
          string mappedFileName = Path.GetFileNameWithoutExtension(tempFilePath);

          // A fresh temp file is empty, so a capacity of expandedSize (1 MB) is given, and the
          // mapping grows the file on disk to that size.
          file = MemoryMappedFile.CreateFromFile(
            tempFilePath, FileMode.Open, mappedFileName, expandedSize, MemoryMappedFileAccess.ReadWrite);

          // Otherwise the file will disposed
          newFile = file;
          // Clearing the local before the Add means the finally block disposes the mapping only
          // when CreateFromFile fails, not once ownership has moved to newFile.
          file = null;

          // Save path and memory mapped files
          PathAndLengthAndStreams pathAndLengthAndStreams = new PathAndLengthAndStreams(tempFilePath);

          // Add the file and streams in list
          filesAndStreams.Add(newFile, pathAndLengthAndStreams);
        }
        finally
        {
          if (file != null)
            file.Dispose();
        }

        return newFile;
      }
    }

    /// <summary>
    /// Open a memory mapped file with a path
    /// </summary>
    /// <param name="path">File's path</param>
    /// <exception cref="System.IO.FileNotFoundException">When a file not found</exception>
    /// <returns>New opened memory mapped file</returns>
    public static MemoryMappedFile Open(string path)
    {
      lock (filesAndStreams)
      {
        CalculateSizes();

        if (streamsSize >= maxStreamsSize)
          DeleteStreams();

        if (filesAndStreams.Count == maxFilesCount) MoveFileFromUsedToUnused();

        FileInfo fi = new FileInfo(path);

        long secondCapacity = fi.Length;

        // If file is new
        if (secondCapacity == 0) secondCapacity = expandedSize;

        // New opened file
        MemoryMappedFile newFile = null;
        MemoryMappedFile file = null;

        try
        {
          // Name of memory mapped file 
          string mappedFileName = Path.GetFileNameWithoutExtension(path);

          file = MemoryMappedFile.CreateFromFile(
            path, FileMode.Open, mappedFileName, secondCapacity, MemoryMappedFileAccess.ReadWrite);

          // Otherwise the file will disposed
          newFile = file;
          file = null;

          // Save path and memory mapped files
          PathAndLengthAndStreams pathAndLengthAndStreams = new PathAndLengthAndStreams(path);

          // Add the file and streams in list
          filesAndStreams.Add(newFile, pathAndLengthAndStreams);
        }
        finally
        {
          if (file != null)
            file.Dispose();
        }

        return newFile;
      }
    }

    /// <summary>
    /// Create a new MemoryMappedViewStream object
    /// </summary>
    /// <param name="file">Memory mapped file</param>
    /// <param name="offset">The byte offset into the file at which the view begins</param>
    /// <param name="size">The size</param>
    /// <returns>A view of a portion of a memory mapped file, provided as a stream</returns>
    private static MemoryMappedViewStream CreateViewStream(MemoryMappedFile file, long offset, long size)
    {
      // Halving on failure ends here: with no memory at all the size shrinks to 0 and this
      // exception is thrown instead of recursing forever.
      if (size == 0) throw new MemoryMappedFileManagerException("stream size == 0");

      MemoryMappedViewStream newViewStream = null;

      try
      {
        newViewStream = file.CreateViewStream(offset, size);
      }
      catch (IOException)
      {
        // Not enough space, try again with halved size
        size /= 2;
        // Each IOException halves the request, e.g. 32 MB, 16 MB, 8 MB, until a view fits; the
        // returned view may be smaller than asked.
        newViewStream = CreateViewStream(file, offset, size);
      }

      return newViewStream;
    }

    /// <summary>
    /// Close all view streams of a file, and dispose a file
    /// </summary>
    /// <param name="file">Disposed file</param>
    private static void Clear(MemoryMappedFile file)
    {
      lock (filesAndStreams)
      {
        // Get the path and length with the streams objects
        PathAndLengthAndStreams pathAndLengthAndStreams = filesAndStreams[file];

        // Close a stream and remove it one by one
        for (int i = pathAndLengthAndStreams.OffsetsAndStreams.Count - 1; i >= 0; i--)
        {
          OffsetAndStream offsetAndStream = pathAndLengthAndStreams.OffsetsAndStreams[i];

          pathAndLengthAndStreams.OffsetsAndStreams.RemoveAt(i);

          // streamsSize must drop by the same Capacity that GetStream added, or the budget drifts.
          streamsSize -= offsetAndStream.Stream.Capacity;
          
          offsetAndStream.Stream.Close();
        }

        // Close the file
        file.Dispose();
      }
    }

    /// <summary>
    /// Close a memory mapped file
    /// </summary>
    /// <param name="file">Closed file</param>
    public static void Close(MemoryMappedFile file)
    {
      lock (filesAndStreams)
      {
        // A file already moved to unusedFiles has had its views closed and been disposed, so only
        // its entry is removed.
        if (filesAndStreams.ContainsKey(file))
        {
          Clear(file);

          filesAndStreams.Remove(file);
        }
        else
          unusedFiles.Remove(file);
      }
    }

    /// <summary>
    /// Get a memory mapped file's path
    /// </summary>
    /// <param name="file">File's path</param>
    /// <returns>Memory mapped file's path</returns>
    public static string GetPath(MemoryMappedFile file)
    {
      if (filesAndStreams.ContainsKey(file))
        return filesAndStreams[file].PathAndLength.Path;
      else
        return unusedFiles[file].Path;
    }

    /// <summary>
    /// Get a memory mapped file's length
    /// </summary>
    /// <param name="file">File</param>
    /// <returns>Memory mapped file's length</returns>
    public static long GetLength(MemoryMappedFile file)
    {
      if (filesAndStreams.ContainsKey(file))
        return filesAndStreams[file].PathAndLength.Length;
      else
        return unusedFiles[file].Length;
    }

    /// <summary>
    /// Get a view stream to a file
    /// </summary>
    /// <param name="file">MemoryMappedFile</param>
    /// <param name="index">The byte index into the file at which the stream begins</param>
    /// <returns>An object that provides random access to a portion of a memory-mapped file</returns>
    public static MemoryMappedViewStream GetStream(MemoryMappedFile file, long index)
    {
      lock (filesAndStreams)
      {
        // Get a length of memory mapped file
        long fileLength = GetLength(file);

        // index equal to the length is allowed; the resulting view may then be empty.
        if (index > fileLength) throw new MemoryMappedFileManagerException("end of file");

        MemoryMappedViewStream existingViewStream = GetExistingViewStream(file, index);
        if (existingViewStream != null)
          return existingViewStream;

        // Views are evicted only when the total is already at or over the budget; the new view can
        // still push it past.
        if (streamsSize >= maxStreamsSize)
          DeleteStreams();

        // Offset align to maximum view stream size
        long offset = index / MaximumViewStreamSize * MaximumViewStreamSize;

        // Stream size align to maximum view stream size
        long streamSize = Math.Min(MaximumViewStreamSize, fileLength - offset);

        MemoryMappedViewStream viewStream = null;
        MemoryMappedViewStream newViewStream = null;
        
        try
        {
          newViewStream = CreateViewStream(file, offset, streamSize);
          viewStream = newViewStream;
          newViewStream = null;
        }
        finally
        {
          if (newViewStream != null)
            newViewStream.Close();
        }

        // If no view could be created for this file, views of other files are closed to free room.
        if (viewStream == null)
        {
          viewStream = ReplaceExistingViewStream(file, offset, streamSize);
        }
        if (viewStream == null)
          return null;

        viewStream.Position = index - offset;

        // Newest views go to the front; evictions take from the back, so list order acts as
        // recency.
        filesAndStreams[file].OffsetsAndStreams.Insert(0, new OffsetAndStream(offset, viewStream));

        // Capacity rather than the requested size is counted, matching what is subtracted on
        // close.
        streamsSize += viewStream.Capacity;

        return viewStream;
      }
    }

    /// <summary>
    /// Delete streams, if a sum of capacities bigger than maximum
    /// </summary>
    private static void DeleteStreams()
    {
      // Walks files in dictionary order and each file's views from the back, stopping as soon as
      // the total is under the budget.
      foreach (KeyValuePair<MemoryMappedFile, PathAndLengthAndStreams> item in filesAndStreams)
      {
        PathAndLengthAndStreams pathAndLengthAndStreams = filesAndStreams[item.Key];

        for (int i = pathAndLengthAndStreams.OffsetsAndStreams.Count - 1; i >= 0; i--)
        {
          OffsetAndStream offsetAndStream = pathAndLengthAndStreams.OffsetsAndStreams[i];

          pathAndLengthAndStreams.OffsetsAndStreams.RemoveAt(i);

          streamsSize -= offsetAndStream.Stream.Capacity;
          
          offsetAndStream.Stream.Close();

          // Returning here leaves the enumeration before any further change to the dictionary.
          if (streamsSize < maxStreamsSize) return;
        }
      }
    }

    /// <summary>
    /// Expand a memory mapped file to set it size. A full size will be bigger from an old size. The old file will be closed
    /// </summary>
    /// <param name="file">Memory mapped file that will be expanded</param>
    /// <param name="newSize">File size which needed</param>
    /// <returns>A new memory mapped file with a set size</returns>
    public static MemoryMappedFile ExpandFile(MemoryMappedFile file, long newSize)
    {
      // If a current length is equal or bigger from a new size, then a replacement does not need
      if (newSize <= GetLength(file)) return file;

      lock (filesAndStreams)
      {
        CalculateSizes();

        // Create bigger file size
        long secondCapacity = Math.Max(newSize, GetLength(file) + expandedSize);

        // Get paths of a current file
        string oldPath = GetPath(file);

        // Reopen a file with a new size 
        Close(file);

        // Expanded memory mapped file
        MemoryMappedFile expandedFile = null;
        MemoryMappedFile currentFile = null;

        try
        {
          // Name of memory mapped file 
          string mappedFileName = Path.GetFileNameWithoutExtension(oldPath);

          currentFile = MemoryMappedFile.CreateFromFile(
            oldPath, FileMode.Open, mappedFileName, secondCapacity, MemoryMappedFileAccess.ReadWrite);

          // Otherwise the file will disposed
          expandedFile = currentFile;
          currentFile = null;

          // Save path and memory mapped files
          PathAndLengthAndStreams pathAndLengthAndStreams = new PathAndLengthAndStreams(oldPath);

          // Add the file and streams in list
          filesAndStreams.Add(expandedFile, pathAndLengthAndStreams);
        }
        finally
        {
          if (currentFile != null)
            currentFile.Dispose();
        }

        return expandedFile;
      }
    }

    /// <summary>
    /// Replace an existing view stream. Find a first view stream of first mapped file which has a suitable size for a new view stream and close it, then create a new view stream. 
    /// </summary>
    /// <param name="file">File which will looking for a suitable space</param>
    /// <param name="index">The byte index into the file at which the stream begins</param>
    /// <param name="streamSize">Stream size</param>
    /// <returns>A new memory mapped file view stream</returns>
    private static MemoryMappedViewStream ReplaceExistingViewStream(MemoryMappedFile file, long index, long streamSize)
    {
      MemoryMappedViewStream viewStream = null;

      foreach (KeyValuePair<MemoryMappedFile, PathAndLengthAndStreams> item in filesAndStreams)
      {
        // Views of the requesting file are not sacrificed; only other files' views are closed.
        if (item.Key == file) continue;

        PathAndLengthAndStreams pathAndLengthAndStreams = item.Value;

        // Close the first matching stream
        while (viewStream == null && pathAndLengthAndStreams.OffsetsAndStreams.Count > 0)
        {
          // Takes the last view of that file, the one least recently moved to the front.
          int j = pathAndLengthAndStreams.OffsetsAndStreams.Count - 1;

          OffsetAndStream offsetAndStream = pathAndLengthAndStreams.OffsetsAndStreams[j];

          pathAndLengthAndStreams.OffsetsAndStreams.RemoveAt(j);

          streamsSize -= offsetAndStream.Stream.Capacity;
          
          offsetAndStream.Stream.Close();

          // Make a new stream
          MemoryMappedViewStream newViewStream = null;
          try
          {
            newViewStream = CreateViewStream(file, index, streamSize);
            viewStream = newViewStream;
            newViewStream = null;
          }
          finally
          {
            if (newViewStream != null)
              newViewStream.Close();
          }

          if (viewStream != null)
            return viewStream;
        }
      }

      return null;
    }

    /// <summary>
    /// Get a view stream which have a suitable capacity. If not, close LRU and create a new stream
    /// </summary>
    /// <param name="file">MemoryMappedFile</param>
    /// <param name="index">The byte index into the file at which the stream begins</param>
    /// <returns>An object that provides random access to a portion of a memory-mapped file</returns>
    private static MemoryMappedViewStream GetExistingViewStream(MemoryMappedFile file, long index)
    {
      // Get a file wihch opened
      PathAndLengthAndStreams pathAndLengthAndStreams = filesAndStreams[file];

      for (int i = 0; i < pathAndLengthAndStreams.OffsetsAndStreams.Count; i++)
      {
        OffsetAndStream offsetAndStream = pathAndLengthAndStreams.OffsetsAndStreams[i];

        if (index >= offsetAndStream.Offset && index < offsetAndStream.Offset + offsetAndStream.Stream.Capacity)
        {
          // Put the stream at the begin of the list
          offsetAndStream.Stream.Position = index - offsetAndStream.Offset;
          // Moving the hit to the front keeps recently used views away from eviction.
          pathAndLengthAndStreams.OffsetsAndStreams.Swap(0, i);

          return offsetAndStream.Stream;
        }
      }

      return null;
    }

    /// <summary>
    /// Get a value indicates whether the file is closed
    /// </summary>
    /// <param name="file">File which need check</param>
    /// <returns>A Boolean value indicating whether the file is closed</returns>
    public static bool IsClosed(MemoryMappedFile file)
    {
      return unusedFiles.ContainsKey(file);
    }

    /// <summary>
    /// Reopen a file
    /// </summary>
    /// <param name="file">Opened memory mapped file</param>
    /// <returns>A new reopened memory mapped file</returns>
    public static MemoryMappedFile Reopen(MemoryMappedFile file)
    {
      lock (filesAndStreams)
      {
        string path = GetPath(file);

        MemoryMappedFile reopenedFile = null;
        MemoryMappedFile memoryMappedFile = null;
        try
        {
          // The new mapping is opened before the old one is closed, so a failing Open leaves the
          // old file intact.
          memoryMappedFile = Open(path);

          // Close a current memory mapped file
          Close(file);

          // Otherwise the file will disposed
          reopenedFile = memoryMappedFile;
          memoryMappedFile = null;
        }
        finally
        {
          if (memoryMappedFile != null)
            memoryMappedFile.Dispose();
        }

        return reopenedFile;
      }
    }

    /// <summary>
    /// Move a memory mapped file from used to unused and then close. This method avoids to clear all file views
    /// </summary>
    private static void MoveFileFromUsedToUnused()
    {
      IEnumerator<KeyValuePair<MemoryMappedFile, PathAndLengthAndStreams>> usedFilesEnumerator =
       filesAndStreams.GetEnumerator();

      // Called only when the count equals maxFilesCount, so the dictionary is not empty and
      // MoveNext finds an item.
      usedFilesEnumerator.MoveNext();

      // Get a first item
      KeyValuePair<MemoryMappedFile, PathAndLengthAndStreams> firstItem = usedFilesEnumerator.Current;

      usedFilesEnumerator.Dispose();

      // Clear disposes the mapping, yet path and length stay in unusedFiles so GetPath, GetLength
      // and IsClosed still answer for it.
      Clear(firstItem.Key);

      // Remove from used files
      filesAndStreams.Remove(firstItem.Key);

      // Add to unused files
      unusedFiles.Add(firstItem.Key, firstItem.Value.PathAndLength);
    }

    /// <summary>
    /// Get a maximum size of memory mapped files new streams in bytes
    /// </summary>
    public static int MaximumViewStreamSize { get { return defaultSize; } }

    /// <summary>
    /// Close all streams and delete a memory
    /// </summary>
    public static void ClearAll()
    {
      lock (filesAndStreams)
      {
        // A zero budget makes DeleteStreams close every view before the budget is recomputed.
        maxStreamsSize = 0;

        DeleteStreams();

        CalculateSizes();
      }
    }
  }
}
