/*
 * Direction of logging along depth; Unknown is the zero default.
 */
namespace TALBERO.Reading
{
  public enum LoggingDirection
  {
    Unknown,
    BottomToTop,
    TopToBottom
  }
}
