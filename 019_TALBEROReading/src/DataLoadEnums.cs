using System.ComponentModel;

namespace TALBERO.Reading
{
  /// <summary>
  /// Loading progress of a data file.
  /// </summary>
  public enum DataFileViewModelState
  {
    None,
    Loaded,
    NotLoaded,
    Loading,
  }

  /// <summary>
  /// Причина, по которой файл не был загружен.
  /// </summary>
  [TypeConverter(typeof(DataLoadResourceEnumConverter))]
  public enum DataFileNotLoadedReason
  {
    /// <summary>
    /// No reason is set, for example while the file is still loaded.
    /// </summary>
    None,
    /// <summary>
    /// Пользователь отказался от продолжения.
    /// </summary>
    Canceled,
    /// <summary>
    /// Неизвестна форма представления входного файла.
    /// </summary>
    FormatNotDefined,
    /// <summary>
    /// Ошибка загрузки файла или его частей.
    /// </summary>
    LoadError,
    /// <summary>
    /// Ошибка инициализации объекта данных.
    /// </summary>
    InitError,
    /// <summary>
    /// Ошибка создания файла данных
    /// </summary>
    CreateDataFileError,
  }

  /// <summary>
  /// Outcome of matching a file against all formats; the numeric values are given explicitly.
  /// </summary>
  public enum FormatDetectionState
  {
    /// <summary>
    /// Определен.
    /// </summary>
    Defined = 0,
    /// <summary>
    /// Не определен
    /// Несколько форматов могут обработать данные.
    /// </summary>
    Ambiguous = 1,
    /// <summary>
    /// Не определен
    /// Ни один формат не может обработать данные.
    /// </summary>
    Unknown = 2
  }

  /// <summary>
  /// One format's answer when asked whether it can read the data.
  /// </summary>
  public enum DataFormatDetection
  {
    /// <summary>
    /// Возможно, что формат может прочитать данные.
    /// </summary>
    Possible,
    /// <summary>
    /// Формат не может прочитать данные.
    /// </summary>
    Impossible,
    /// <summary>
    /// Формат может точно определить формат данных.
    /// </summary>
    Sure,
    // The names the format loaders answer with: the content fits and so does the extension (Sure),
    // the content fits but the extension does not (Possible), the content does not fit (Impossible).
    RecommendedFormat = Sure, NoSuchFormat = Possible, FalseFormat = Impossible,
    Yes = Sure, No = Possible, Failed = Impossible,
    SecondTargetProvider = Sure, TargetProvider = Possible, Unknown = Impossible
  }
}
