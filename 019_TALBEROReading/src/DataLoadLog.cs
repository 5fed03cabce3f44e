/*
 * Collects a load report as lines of text. Warnings and errors each get their own running counter
 * and marker before they are stored, and the lines can later be written out to a stream. Disposing
 * clears the lines and resets both counters.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;

namespace TALBERO.Reading
{
	public class DataLoadLog : IDisposable
	{
		private bool disposed;
		private int errorCount;
		private int warningCount;
		private StringCollection contents = new StringCollection();

		public DataLoadLog()
		{
		}

		public bool IsDataLoaded { get; set; }

		public int ErrorCount
		{
			get { return errorCount; }
		}

		public int WarningCount
		{
			get { return warningCount; }
		}

		public StringCollection Contents
		{
			get { return contents; }
		}

		public void AddContent(string content)
		{
			// Only this add runs under the lock on the collection. The counter updates in
			// AddWarning and AddError, and the separator add, happen outside it.
			lock (contents)
			{
				contents.Add(content);
			}
		}

		public void AddSeparator()
		{
			string separator = new string('-', 40);
			contents.Add(separator);
		}

		public void AddWarning(string warning)
		{
			warningCount++;
			// Counters start at zero, so the first warning is numbered 1. After three warnings,
			// the next is stored as "(4)??? " followed by its text.
			string message = "(" + warningCount.ToString(CultureInfo.CurrentCulture) + ")";
			message += "??? ";
			message += warning;
			AddContent(message);
		}

		public void AddError(string error)
		{
			errorCount++;
			string message = "(" + errorCount.ToString(CultureInfo.CurrentCulture) + ")";
			message += "!!! ";
			message += error;
			AddContent(message);
		}

		internal void WriteProtocol(StreamWriter streamWriter)
		{
			foreach (string line in contents)
			{
				streamWriter.WriteLine(line);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					contents.Clear();
					errorCount = 0;
					warningCount = 0;
				}
			}
			disposed = true;
		}

		~DataLoadLog()
		{
			Dispose(false);
		}
	}
}
