namespace TALBERO.Files.LIS {
	/// <summary>
	/// Направление записи.
	/// </summary>
	enum RecordDirection : byte {
		/// <summary>
		/// От забоя.
		/// </summary>
		Up = 1,
		/// <summary>
		/// К забою.
		/// </summary>
		Down = 255,
		/// <summary>
		/// Не указано.
		/// </summary>
		None = 0
	}
}
