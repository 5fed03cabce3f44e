using System;

namespace TALBERO.Reading
{
	/// <summary>
	/// Базовый класс для всех страниц
	/// Загрузки данных
	/// </summary>
	public abstract class DataLoadStepViewModel : Base.NotificationObject, IDisposable
	{
		/// <summary>
		/// Set once the first Dispose call has run, so OnDispose is called at most once.
		/// </summary>
		bool disposed;
		bool isBusy;

		/// <summary>
		/// Название страницы
		/// </summary>
		public abstract string Title { get; }

		/// <summary>
		/// Указывает, что текущий
		/// шаг является последним
		/// </summary>
		public bool IsLastPage { get; set; }

		/// <summary>
		/// Определяет, что была
		/// произведена валидация
		/// и все хорошо
		/// </summary>
		public virtual bool IsValid
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		///  Указывает, что происходит какая-то
		///  работа на данной странице мастера
		///  (инициализация/валидация)
		/// </summary>
		public bool IsBusy
		{
			// Raises PropertyChanged only on a real change, so the manager's Next button is not
			// re-evaluated needlessly.
			get
			{
				return this.isBusy;
			}
			set
			{
				if (this.isBusy != value)
				{
					this.isBusy = value;
					RaisePropertyChanged(() => IsBusy);
				}
			}
		}

		#region --==# IDisposable #==--

		/// <summary>
		/// Standard dispose pattern: derived pages release their resources in OnDispose, not here.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// OnDispose runs only for an explicit Dispose call, never from the finalizer, because
		/// managed objects may already be collected by then.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					OnDispose();
				}
			}
			this.disposed = true;
		}

		/// <summary>
		/// Override to release page resources; the manager calls Dispose when it switches away from
		/// this page.
		/// </summary>
		protected virtual void OnDispose()
		{
		}

		~DataLoadStepViewModel()
		{
			Dispose(false);
		}

		#endregion

	}
}
