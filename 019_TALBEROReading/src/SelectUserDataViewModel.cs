using TALBERO.Base;
using TALBERO.Data;

namespace TALBERO.Reading
{
	/// <summary>
	/// Базовый класс для создания рабочих мест пользователя при выборе данных.
	/// </summary>
	public class SelectUserDataViewModel : DataLoadStepViewModel
	{
		/// <summary>
		/// The step keeps the file it loads and shows on the workplace for its whole life.
		/// </summary>
		protected SelectUserDataViewModel(DataFile dataFile)
		{
			this.Model = dataFile;
		}

		/// <summary>
		/// Данные о файле для загрузки и выводимые на рабочее место.
		/// </summary>
		protected DataFile Model 
		{
			get;
			private set;
		}

		/// <summary>
		/// Получает заголовок шага.
		/// </summary>
		public override string Title
		{
			get
			{
				return DataLoadResources.SelectData;
			}
		}

		/// <summary>
		/// Возвращает true, если данный шаг должен быть отображен пользователю.
		/// </summary>
		/// <remarks>
		/// При фильтрации данных они попадают в очередь на загрузку, однако не все этапы будут отображены пользователю.
		/// В случае, когда этап не требует ввода информации от пользователя свойство вернет false.
		/// </remarks>
		public virtual bool IsShowed
		{
			get 
			{
				// Steps that need no input from the user override this to return false.
				return true;
			}
		}

		/// <summary>
		/// Отличается от Next тем, что действует на в пределах одного файла. Next - для нескольких файлов..
		/// </summary>
		protected internal virtual SelectUserDataViewModel Next()
		{
			// Null means there is no further step within this file.
			return null;
		}
	}
}
