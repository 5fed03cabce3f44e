namespace TALBERO.WPF.Converters
{
    /// <summary>
    /// Класс-заглушка для конвертера. В случае, если в Parameter передается ReverseConvert, то выполнение ValueConvert будет также приводить к Reverse.
    /// </summary>
    public class ReverseConvert
    {
    }

}
