/*
 * Drives the data-loading wizard. The constructor subscribes to the DataLoadManager's events, and
 * each handler either swaps CurrentPage for a new step view model, appends an entry to DataFiles,
 * or changes the load state of the entry held in CurrentDataFile. The Next, Skip and Cancel
 * commands pass user actions back to the manager, except that Next first walks a chain of
 * SelectUserDataViewModel pages through their own Next method. Each page change, and each IsValid
 * or IsBusy change on the shown page, re-evaluates whether the commands can run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using TALBERO.WPF;

namespace TALBERO.Reading
{
	/// <summary>
	/// Модель представления, управляющая
	/// мастером загрузки данных
	/// </summary>
	public class DataLoadManagerViewModel : Base.NotificationObject
	{
		#region --==# Fields #==--

		/// <summary>
		/// The list entry whose DataFile is the manager's current file. OnDataFileLoadingEvent sets
		/// it, and the loaded and aborted handlers clear it back to null.
		/// </summary>
		DataFileViewModel currentDataFileViewModel;

		/// <summary>
		/// Holds entries for files found by the format loaders and also for files rejected before
		/// loading, such as format-not-defined or create errors. This class only appends to it and
		/// never removes entries.
		/// </summary>
		readonly ObservableCollection<DataFileViewModel> dataFiles =
			new ObservableCollection<DataFileViewModel>();

		readonly DataLoadManager dataLoadManager;

		/// <summary>
		/// Содержит выбранную
		/// страницу мастера
		/// </summary>
		DataLoadStepViewModel currentPage;

		#endregion

		#region --==# .ctor #==--

		/// <summary>
		/// Инициализируем ViewModel,
		/// управляющий процессом загрузки
		/// данных
		/// </summary>
		/// <param name="dataLoadManager">
		/// управляющей процессом сущность
		/// </param>
		public DataLoadManagerViewModel(DataLoadManager dataLoadManager)
		{
			this.dataLoadManager = dataLoadManager;

			SubscribeModelEvents();

			// Commands must exist before any event handler assigns CurrentPage, because its setter
			// calls RaiseCanExecuteChanged on NextCommand and SkipCommand.
			CreateCommands();
		}

		#endregion

		#region --==# Properties #==--


		/// <summary>
		/// Команда перехода к следующей ViewModel-странице менеджера загрузки
		/// </summary>
		public DelegateCommand NextCommand { get; private set; }

		/// <summary>
		/// Available only while CanSkip holds.
		/// </summary>
		public DelegateCommand SkipCommand { get; private set; }

		public DelegateCommand CancelCommand { get; private set; }

		/// <summary>
		/// Команда, указывающая, нужно ли позволить выполнение команды SkipCommand
		/// </summary>
		/// <remarks>
		/// Нужен для того, лишь, чтобы обновлять командные кнопки в сообщении сразу в момент его открывания
		/// В противном случае для обновления параметра нужно сдвинуть мышь или инициировать перерисовку сообщения
		/// </remarks>
		public bool ExecuteSkipCommand
		{
			// Mirrors CanSkip as a bindable property. CurrentDataFile and CurrentPage raise change
			// notifications for it so the view refreshes immediately.
			get
			{
				return CanSkip();
			}
		}

		/// <summary>
		/// Файл данных, по которому в данный момент
		/// выполняется загрузка
		/// </summary>
		public DataFileViewModel CurrentDataFile
		{
			get
			{
				return currentDataFileViewModel;
			}
			private set
			{
				if (value != currentDataFileViewModel)
				{
					currentDataFileViewModel = value;
					RaisePropertyChanged(() => CurrentDataFile);
					RaisePropertyChanged(() => ExecuteSkipCommand);
				}
			}
		}

		/// <summary>
		/// Файлы данных, которые будут или уже загружены
		/// </summary>
		public IList<DataFileViewModel> DataFiles
		{
			get
			{
				return this.dataFiles;
			}
		}

		/// <summary>
		/// Страница мастера загрузки данных
		/// </summary>
		public DataLoadStepViewModel CurrentPage
		{
			get
			{
				return currentPage;
			}
			set
			{
				if (currentPage != value)
				{
					// The wizard owns each page. The outgoing page is unsubscribed and disposed
					// before it is replaced, so a stale page cannot later re-evaluate Next.
					if (currentPage != null)
					{
						CurrentPage.PropertyChanged -= OnCurrentPagePropertyChanged;
						currentPage.Dispose();
					}

					currentPage = value;
					RaisePropertyChanged(() => CurrentPage);
					NextCommand.RaiseCanExecuteChanged();
					SkipCommand.RaiseCanExecuteChanged();
					RaisePropertyChanged(()=> ExecuteSkipCommand);

					// Forwards IsValid and IsBusy changes of the new page to NextCommand through
					// OnCurrentPagePropertyChanged.
					CurrentPage.PropertyChanged += OnCurrentPagePropertyChanged;
				}
			}
		}

		#endregion

		#region --==# Methods #==--

		private void CreateCommands()
		{
			this.NextCommand = new DelegateCommand(OnNext, CanNext);
			this.SkipCommand = new DelegateCommand(OnSkip, CanSkip);
			this.CancelCommand = new DelegateCommand(OnCancel);
		}

		private void OnCancel()
		{
			this.dataLoadManager.Cancel();
		}

		private void OnSkip()
		{
			this.dataLoadManager.Skip();
		}

		private bool CanSkip()
		{
			// Depends on the manager's current DataFile, not on CurrentDataFile, so Skip can stay
			// enabled after a load error, which does not clear the view model entry.
			return CurrentPage != null
				&& !CurrentPage.IsLastPage
                && this.dataLoadManager.CurrentDataFile != null;
		}

		private void OnNext()
		{
            // If the shown page is a user-data step with a following step, that step is shown
            // without notifying the manager. The manager advances only when the chain ends or the
            // page is of another kind.
            SelectUserDataViewModel data = CurrentPage as SelectUserDataViewModel;
            if (data != null)
            {
                SelectUserDataViewModel next = data.Next();
                if (next != null)
                {
                    CurrentPage = next;
                    return;
                }
            }
            this.dataLoadManager.Next();
		}

		private bool CanNext()
		{
			// Next is blocked while the page is busy or invalid; IsValid and IsBusy changes are forwarded by
			// OnCurrentPagePropertyChanged.
			return CurrentPage != null
				&& !CurrentPage.IsLastPage && CurrentPage.IsValid && !CurrentPage.IsBusy;
		}

		#endregion

		#region --==# Model Event Handlers #==--

		// События
		internal event EventHandler ProcessRunning;
		/// <summary>
		/// ProcessRunning is raised when the manager starts initializing data. ProcessClosed is
		/// raised when it finishes.
		/// </summary>
		internal event EventHandler ProcessClosed;

		#region --==# Инициализация #==--

		private void SubscribeModelEvents()
		{
			this.dataLoadManager.FilesFormatsDetectedEvent += OnFilesFormatsDetectedEvent;
			this.dataLoadManager.ProcessClosedEvent += OnProcessClosedEvent;

			this.dataLoadManager.DataFileLoadingEvent += OnDataFileLoadingEvent;
			this.dataLoadManager.DefineEncodingEvent += OnDefineEncodingEvent;
			this.dataLoadManager.InitDataFileErrorEvent += OnInitDataErrorEvent;
			this.dataLoadManager.SelectUserDataEvent += OnSelectUserDataEvent;
			this.dataLoadManager.LoadDataErrorEvent += OnLoadDataErrorEvent;
			this.dataLoadManager.CreateDataErrorEvent += OnCreateDataErrorEvent;

			this.dataLoadManager.LoadingDataFileEvent += OnLoadingDataFileEvent;
			this.dataLoadManager.DataFileListCreatedEvent += OnDataFileListCreated;
			this.dataLoadManager.DataFileLoadedEvent += OnDataFileLoadedEvent;
			this.dataLoadManager.DataFileLoadAbortedEvent += OnDataFileLoadAborted;

			this.dataLoadManager.FormatNotDefinedErrorEvent += OnFormatNotDefinedErrorEvent;

			this.dataLoadManager.WriteProtocolErrorEvent += OnWriteProtocolErrorEvent;

			this.dataLoadManager.DataInitializingEvent += OnDataInitializingEvent;
			this.dataLoadManager.DataInitializedEvent += OnDataInitializedEvent;
		}

		private void OnDataInitializingEvent(object sender, EventArgs e)
		{
			if (ProcessRunning != null)
			{
				ProcessRunning(this, new EventArgs());
			}
		}

		private void OnDataInitializedEvent(object sender, EventArgs e)
		{
            if (ProcessClosed != null)
            {
                ProcessClosed(this, new EventArgs());
            }

            // The wait message is closed after subscribers have handled ProcessClosed.
            WPF.Utils.WaitMessage.Close();
		}

		private void OnWriteProtocolErrorEvent(object sender, IOExceptionEventArgs e)
		{
			// The failing file name goes on its own line below the resource text.
			string msg = DataLoadResources.WriteProtocolFileError + "\n" + e.FileName;
			Utilities.ExceptionManager.ShowError(msg, e.Exception);
		}

		private void OnFormatNotDefinedErrorEvent(object sender, FileNameEventArgs e)
		{
			// The entry has no DataFile, so OnDataFileLoadingEvent can never match it.
			this.DataFiles.Add(new DataFileViewModel(e.FileName, DataFileNotLoadedReason.FormatNotDefined));
		}

		private void OnDataFileLoadAborted(object sender, EventArgs e)
		{
			if (CurrentDataFile != null)
			{
				// Marks the entry Canceled and clears CurrentDataFile, so the load-error handlers
				// that follow have no entry to change.
				CurrentDataFile.NotLoaded(DataFileNotLoadedReason.Canceled);
				CurrentDataFile = null;
			}
		}

		private void OnDataFileLoadedEvent(object sender, EventArgs e)
		{
			if (CurrentDataFile != null)
			{
				CurrentDataFile.LoadState = DataFileViewModelState.Loaded;
				CurrentDataFile = null;
			}
		}

		/// <summary>
		/// Adds one entry per DataFile of every format loader, in loader order and then in list
		/// order, so the wizard shows each file before any loading begins.
		/// </summary>
		private void OnDataFileListCreated(object sender, EventArgs e)
		{
			// Добавляем полученные файлы данных в ViewModel
			foreach (var loader in this.dataLoadManager.FormatLoaders)
			{
				foreach (var dataFile in loader.DataFileList)
				{
					this.DataFiles.Add(new DataFileViewModel(dataFile));
				}
			}
		}

		private void OnLoadingDataFileEvent(object sender, EventArgs e)
		{
			CurrentPage = new LoadingFileViewModel(this.dataLoadManager);
		}

		private void OnCreateDataErrorEvent(object sender, FileNameEventArgs e)
		{
			this.DataFiles.Add(new DataFileViewModel(e.FileName, DataFileNotLoadedReason.CreateDataFileError));
		}

		private void OnLoadDataErrorEvent(object sender, EventArgs e)
		{
			// Unlike the loaded and aborted handlers, this one keeps CurrentDataFile set after
			// marking the entry as a load error.
			if (CurrentDataFile != null)
			{
				CurrentDataFile.NotLoaded(DataFileNotLoadedReason.LoadError);
			}
		}

		private void OnInitDataErrorEvent(object sender, EventArgs e)
		{
			if (CurrentDataFile != null)
			{
				CurrentDataFile.NotLoaded(DataFileNotLoadedReason.InitError);
			}
		}

        private void OnSelectUserDataEvent(object sender, EventArgs e)
        {
            DataLoadStepViewModel viewModel = CreateSelectUserDataViewModel();
            // When the file needs no user-data step, the wizard advances at once, as if the user
            // had pressed Next.
            if (viewModel == null)
            {
                this.OnNext();
            }
            else
            {
                CurrentPage = viewModel;
            }
            
        }

		private void OnDefineEncodingEvent(object sender, EventArgs e)
		{
			// The page writes the chosen encoding directly into the manager's current DataFile and
			// loader.
			CurrentPage = new DefineEncodingViewModel(this.dataLoadManager.CurrentLoader, this.dataLoadManager.CurrentDataFile);
		}

		private void OnDataFileLoadingEvent(object sender, EventArgs e)
		{
			// Находим текущий загружаемый файл данных
			// И устанавливаем ему соответствующий статус
			foreach (var dataFileViewModel in this.DataFiles)
			{
				// Matches by reference to the manager's current DataFile and stops at the first
				// match, so at most one entry becomes Loading per event.
				if (dataFileViewModel.DataFile == this.dataLoadManager.CurrentDataFile)
				{
					dataFileViewModel.LoadState = DataFileViewModelState.Loading;
					this.CurrentDataFile = dataFileViewModel;

					break;
				}
			}
		}

		private void OnProcessClosedEvent(object sender, EventArgs e)
		{
			// The summary page receives the same live list, including entries for files rejected
			// before loading.
			CurrentPage = new LoadingDataCompletedViewModel(this.DataFiles);
		}

		private void OnFilesFormatsDetectedEvent(object sender, FormatDetectionEventArgs e)
		{
			CurrentPage = new FormatDetectionViewModel(e.FilesFormatDetectionDictionary);
		}

		/// <summary>
		/// Looks for SelectUserDataViewModel subclasses in the assembly that defines the current
		/// DataFile's runtime type and creates the first step, passing the DataFile to its
		/// constructor. A step whose IsShowed is false is skipped in favour of its Next, which may
		/// be null. Null means no user-data page is shown.
		/// </summary>
		private DataLoadStepViewModel CreateSelectUserDataViewModel()
		{
			if (this.dataLoadManager.CurrentDataFile == null)
			{
				return null;
			}
			IList<Type> types = Base.ClassManager.GetAssemblySubclasses(
				this.dataLoadManager.CurrentDataFile.GetType().Assembly,
				typeof(SelectUserDataViewModel));
			if (types.Count == 0)
			{
				return null;
			}
			Type type = GetFirstSelectUserDataStep(types);
			SelectUserDataViewModel vm =
				Base.TypeExtension.CreateInstance(type, this.dataLoadManager.CurrentDataFile) as SelectUserDataViewModel;
			if (vm != null && vm.IsShowed)
            {
				return vm;
			}
            return vm != null ? vm.Next() : null;
		}

		/// <summary>
		/// With exactly one type, that type is returned whether or not it has the attribute.
		/// Otherwise the first type in list order that carries FirstStepAttribute is returned, and
		/// null if none does. For example, [A, B marked as first] returns B.
		/// </summary>
		public static Type GetFirstSelectUserDataStep(IList<Type> types)
		{
			if (types.Count == 1)
			{
				return types.First();
			}
			foreach (var type in types)
			{
				var attributes = TypeDescriptor.GetAttributes(type);
				if (attributes[typeof(FirstStepAttribute)] != null)
				{
					return type;
				}
			}
			return null;
		}

		private void OnCurrentPagePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Ignores notifications from a page that is no longer current. Only IsValid and IsBusy
			// affect CanNext.
			if (CurrentPage == sender
				&& (e.PropertyName == Base.PropertyExpression.GetName<bool>(() => CurrentPage.IsValid)
					|| e.PropertyName == Base.PropertyExpression.GetName<bool>(() => CurrentPage.IsBusy)))
			{
				NextCommand.RaiseCanExecuteChanged();
			}
		}

		#endregion

		#endregion

	}
}
