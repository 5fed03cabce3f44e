namespace TALBERO.Files.LIS {
	/// <summary>
	/// Тип компоненты информационной записи.
	/// </summary>
	enum InformationComponentType : byte {
		/// <summary>
		/// Начало блока.
		/// </summary>
		BeginBlock = 0,
		/// <summary>
		/// Заголовок таблицы.
		/// </summary>
		HeaderTable = 73,
		/// <summary>
		/// Параметр.
		/// </summary>
		Parameter = 69
	}
}
