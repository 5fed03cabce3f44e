using System.Data;

namespace TALBERO.Reading
{
    /// <summary>
    /// Таблица, которая подготовлена из файла данных
    /// и готова к загрузке. Пользователь может
    /// выбрать для нее установки параметров
    /// </summary>
	public class TableElementViewModel : FileElementViewModel
    {
        public TableElementViewModel(string name) : base(name)
        {

        }

        /// <summary>
        /// The table prepared from the file; it is null until the loader assigns it.
        /// </summary>
        public DataTable DataTable { get; set; }
    }
}
