/*
 * Abstract base for format-specific readers. Subclasses detect whether a path is in their format,
 * create DataFile objects for it and load them. This class hands each new file the shared log and
 * wraps the load. The public LoadData keeps the caller's progress status only for the duration of
 * one load, so the protected progress and cancel helpers act only during that call and do nothing
 * otherwise. Any exception from the subclass load is logged as an error and reported as false.
 * Disposal runs the subclass hook first, then empties the file list and observations.
 */
using TALBERO.Base;
using TALBERO.Data;
using TALBERO.Threading;
using ProcessStatus = TALBERO.Threading.ProcessStatus;
using System.Collections.Generic;
using System;
using System.Text;

namespace TALBERO.Reading
{
	public abstract class FileLoader : IDisposable
	{
		private readonly ObjectCollection<WellLog> observations = new ObjectCollection<WellLog>(true);
		private ObjectCollection<DataFile> dataFileList = new ObjectCollection<DataFile>();
		private bool disposed;
		private ProcessStatus status = null;

		protected FileLoader()
		{
			Logger = new DataLoadLog();
		}

		public Encoding DefaultEncoding { get; set; }
		public DataLoadLog Logger { get; set; }
		public bool NeedEncoding { get; set; }

		public IList<DataFile> DataFileList
		{
			get { return dataFileList; }
		}

		public ObjectCollection<WellLog> Observations
		{
			get { return observations; }
		}

		public DataFile AddDataFile(string filePath)
		{
			// The subclass may return null, in which case no log is attached and null is passed
			// back.
			DataFile res = OnAddDataFile(filePath);
			if (res != null)
			{
				res.Logger = this.Logger;
			}
			return res;
		}

		public virtual string[] Extensions()
		{
			return null;
		}

		public abstract DataFormatDetection DetectFormat(string filePath);

		protected abstract DataFile OnAddDataFile(string filePath);

		public bool LoadData(DataFile dataFile, ProcessStatus processStatus)
		{
			status = processStatus;
			try
			{
				// The finally block clears the status even when loading throws, so helpers called
				// afterwards see no status.
				return LoadData(dataFile);
			}
			catch (Exception ex)
			{
				AddError(ex.Message);
				return false;
			}
			finally
			{
				status = null;
			}
		}

		public override string ToString()
		{
			return Description;
		}


		public abstract string Description { get; }

		protected abstract bool LoadData(DataFile dataFile);

		public void Dispose()
		{
			SelfDispose(true);
			GC.SuppressFinalize(this);
		}

		private void SelfDispose(bool disposing)
		{
			if (!this.disposed)
			{
				// The subclass hook runs before the collections are cleared, so it can still read
				// them.
				Dispose(disposing);
				if (disposing)
				{
					dataFileList.Clear();
					observations.Clear();
				}
			}
			disposed = true;
		}

		protected virtual void Dispose(bool disposing) { }

		~FileLoader()
		{
			SelfDispose(false);
		}


		protected ProcessStatus Status
		{
			get
			{
				return status;
			}
		}

		protected void SetMaxProcessValue(int value)
		{
			if (this.status != null)
				this.status.MaxValue = value;
		}

		protected void SetCurrentOperation(string operationName)
		{
			if (this.status != null)
				this.status.CurrentOperation = operationName;
		}

		protected void IncrementProcessStatus()
		{
			if (this.status != null)
				this.status.Current += 1;
		}

		protected void IncrementProcessStatus(int count)
		{
			if (this.status != null)
				this.status.Current += count;
		}

		protected bool IsProcessCanceled
		{
			get
			{
				// Outside a running load the status is null and this reports not canceled.
				return this.status != null && this.status.IsCanceled;
			}
		}

		protected void AddError(string message)
		{
			if (Logger != null)
			{
				Logger.AddError(message);
			}
		}

		protected void AddWarning(string message)
		{
			if (Logger != null)
			{
				Logger.AddWarning(message);
			}
		}

		protected void AddContent(string message)
		{
			if (Logger != null)
			{
				Logger.AddContent(message);
			}
		}

		protected void AddError(DataFile dataFile, string message)
		{
			if (Logger != null)
			{
				// Only the file name part of the path prefixes the message, e.g. a path ending in
				// wells\a.las gives "a.las: message".
				string fileName = System.IO.Path.GetFileName(dataFile.Name);
				Logger.AddError(fileName + ": " + message);
			}
		}

		protected void AddWarning(DataFile dataFile, string message)
		{
			if (Logger != null)
			{
				string fileName = System.IO.Path.GetFileName(dataFile.Name);
				Logger.AddWarning(fileName + ": " + message);
			}
		}

		protected void AddContent(DataFile dataFile, string message)
		{
			if (Logger != null)
			{
				string fileName = System.IO.Path.GetFileName(dataFile.Name);
				Logger.AddContent(fileName + ": " + message);
			}
		}
	}
}
