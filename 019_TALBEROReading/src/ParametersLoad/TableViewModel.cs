using System.Collections;
using System.Collections.Generic;

namespace TALBERO.Reading.ParametersLoad
{
    /// <summary>
    ///  Таблица, которую распознаёт процесс загрузки
    /// </summary>
    public class TableViewModel
    {
        /// <summary>
        /// Only stored here; nothing in this class reads it.
        /// </summary>
        bool isOneTable;

        IList<TableRow> rows = new List<TableRow>();

        /// <summary>
        /// Without a separate identifier, the name is used as the identifier.
        /// </summary>
        public TableViewModel(string name)
        {
            this.TableName = name;
            this.Identifier = name;
            this.Columns = new TableListColumns(this);
        }

        public TableViewModel(string name, string identifier)
        {
            this.TableName = name;
            this.Identifier = identifier;
            this.Columns = new TableListColumns(this);
        }

		#region --==# Публичные свойства #==--

        /// <summary>
        /// Элементы Xaml-интерфейса для выбора
        /// параметров
        /// </summary>
        public ParamsViewModel SelectedParameters { get; set; }

        /// <summary>
        /// Наименование парсируемой таблицы
        /// </summary>
        public string TableName { get; private set; }

        /// <summary>
        /// Идентификатор таблицы
        /// </summary>
        public string Identifier { get; private set; }

        /// <summary>
        /// Колонки парсируемой таблицы
        /// </summary>
        public TableListColumns Columns { get; private set; }

        /// <summary>
        /// Свойство, следящее за тем, что пользователь
        /// изменяет назначение колонок
        /// </summary>
        public bool IsColumnKindChanging
        {
            get
            {
                // The flag lives in the column list, so every column sees the same value.
                return this.Columns.IsKindChanging;
            }
            set
            {
                this.Columns.IsKindChanging = value;
            }
        }

        public bool IsOneTable
        {
            get
            {
                return this.isOneTable;
            }
            set
            {
                this.isOneTable = value;
            }
        }

        /// <summary>
        /// Строки данных в таблице
        /// </summary>
        public IList<TableRow> Rows
        {
            get
            {
                return this.rows;
            }
        }

	#endregion

        /// <summary>
        /// Заполняет список строк таблицы
        /// </summary>
		/// <returns>Добавленная строка</returns>
        public TableRow AddRow()
        {
            // Each row is given its owning table, so it can reach the table's columns.
            TableRow row = new TableRow(this);
            this.rows.Add(row);

			return row;
        }

		/// <summary>
		/// Заполняет список строк таблицы
		/// </summary>
		/// <param name="cells">Элементы ячеек таблицы</param>
		/// <returns>Добавленная строка</returns>
		public TableRow AddRow(params object[] cells)
        {
            TableRow row = new TableRow(this);
			// Cells are filled before the row is added, so the table never holds a half-filled
			// row.
			row.Fill(cells);
            this.rows.Add(row);

			return row;
        }

		/// <summary>
		/// Заполняет список строк таблицы
		/// </summary>
		/// <param name="id">Идентификатор строки</param>
		/// <param name="cells">Элементы ячеек таблицы</param>
		/// <returns>Добавленная строка</returns>
		public TableRow AddRowId(string id, params object[] cells)
		{
			TableRow row = new TableRow(this, id);
			row.Fill(cells);
			this.rows.Add(row);

			return row;
		}

		/// <summary>
		/// Добавляет отфильтрованное содержимое ячейки в таблицу
		/// </summary>
		/// <param name="rowIndex">Номер строки</param>
		/// <param name="columnIndex">Номер столбца</param>
		/// <param name="value">Значение для записи в ячейку</param>
		public void FillCell(int rowIndex, int columnIndex, string value)
        {   
            // Indexes outside the table are ignored silently; nothing is written and no exception
            // is thrown.
            if (0 <= rowIndex && rowIndex < this.Rows.Count && 0 <= columnIndex && columnIndex < this.Columns.Count)
            {
                this.Rows[rowIndex].Cells[columnIndex] = value;
            }
        }

		/// <summary>
		/// Добавляет отфильтрованное содержимое ячейки в таблицу
		/// </summary>
		/// <param name="rowIndex">Номер строки</param>
		/// <param name="columnHeader">Заголовок столбца</param>
		/// <param name="value">Значение для записи в ячейку</param>
		public void FillCell(int rowIndex, string columnHeader, string value)
        {
            // An unknown header gives a negative index, and the method returns without writing.
            int columnIndex = this.Columns.IdentifierToIndex(columnHeader);
            if (columnIndex < 0 || columnIndex > this.Rows[rowIndex].Columns.Items.Count)
            {
                return;
            }
            FillCell(rowIndex, columnIndex, value);
        }

        /// <summary>
        ///  Устанавливает статус указывающий,
        ///  что строка включена во
        ///  множество выбранных для нужд
        /// </summary>
        public void SelectAll()
        {
            // Marks every row as checked, for example for a "select all" button; empty tables are
            // a no-op.
            foreach (var row in this.Rows)
            {
                row.IsChecked = true;
            }
        }

        /// <summary>
        ///  Снимает статус указывающий,
        ///  что строка включена во
        ///  множество выбранных для нужд
        /// </summary>
        public void UnselectAll()
        {
            foreach (var row in this.Rows)
            {
                row.IsChecked = false;
            }
        }
    }
}
