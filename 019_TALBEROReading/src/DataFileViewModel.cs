using System.IO;

namespace TALBERO.Reading
{
	/// <summary>
	/// Модель представления для файла данных
	/// </summary>
	public class DataFileViewModel : Base.NotificationObject
	{
		private DataFileViewModelState loadState;
		private DataFileNotLoadedReason errorReason;

		/// <summary>
		/// An entry for a file that will be loaded; it starts in the default state until loading
		/// begins.
		/// </summary>
		internal DataFileViewModel(DataFile dataFile)
		{
			this.DataFile = dataFile;
			this.FileName = Path.GetFileName(dataFile.Name);
		}

		/// <summary>
		/// An entry for a file that could not be opened or identified; it has no DataFile and is
		/// NotLoaded from the start.
		/// </summary>
		internal DataFileViewModel(string fileName, DataFileNotLoadedReason reason)
		{
			this.FileName = Path.GetFileName(fileName);
			NotLoaded(reason);
		}

		#region --==# Publik properties #==--

		internal DataFile DataFile { get; private set; }

		/// <summary>
		/// Имя файла данных
		/// </summary>
		public string FileName { get; private set; }

		/// <summary>
		/// Описывает состояние загрузки
		/// </summary>
		public DataFileViewModelState LoadState
		{
			get
			{
				return loadState;
			}
			set
			{
				// IsLoading and IsNotLoaded are derived from LoadState, so their change notices
				// are raised together with it.
				if (this.loadState != value)
				{
					this.loadState = value;
					RaisePropertyChanged(() => LoadState);
					RaisePropertyChanged(() => IsLoading);
					RaisePropertyChanged(() => IsNotLoaded);
				}
			}
		}

		/// <summary>
		/// Отразбает состояние загруки
		/// 
		/// Обертка для привязки в Xaml
		/// </summary>
		public bool IsLoading
		{
			get
			{
				return LoadState == DataFileViewModelState.Loading;
			}
		}

		/// <summary>
		/// Обертка для привязки в Xaml
		/// </summary>
		public bool IsNotLoaded
		{
			get
			{
				return LoadState == DataFileViewModelState.NotLoaded;
			}
		}

		#endregion

		#region --==# Internal properties #==--

		/// <summary>
		/// При условии, что <see cref="LoadState"/> == <see cref="DataFileViewModelState.NotLoaded"/>,
		/// записи, что свойство доступное только внутри сборки
		/// </summary>
		internal DataFileNotLoadedReason ErrorReason
		{
			get
			{
				return errorReason;
			}
			set
			{
				if (value != errorReason)
				{
					errorReason = value;
					RaisePropertyChanged(() => ErrorReason);
					RaisePropertyChanged(() => ErrorReasonString);
				}
			}
		}

		#endregion

		#region --==# Methods #==--

		/// <summary>
		/// Строковое представление
		/// ErrorReason. Добавлено
		/// исключительно для упрощения
		/// кода в Xaml
		/// </summary>
		public string ErrorReasonString
		{
			get
			{
				if (ErrorReason == DataFileNotLoadedReason.None)
				{
					// An empty string lets the error column stay blank for files without an error.
					return "";
				}
				return Base.ResourceEnumConverter.ConvertToString(ErrorReason);
			}
		}

		internal void NotLoaded(DataFileNotLoadedReason reason)
		{
			// The reason is set before the state, so bindings reacting to NotLoaded already see
			// the reason text.
			ErrorReason = reason;
			LoadState = DataFileViewModelState.NotLoaded;
		}

		#endregion
	}
}
