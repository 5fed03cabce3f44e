using System;
using System.IO;

namespace TALBERO.Base
{
  public static class Logger
  {
    private const string fileName = "log.txt";

    /// <summary>
    /// Write exception text to a file by path = ApplicationExt.SettingsDirectory
    /// </summary>
    /// <param name="exception">Exception</param>
    public static void WriteException(Exception exception)
    {
      // Throws NullReferenceException on a null exception, since ToString is called before
      // WriteText's try block.
      WriteText("Exception", exception.ToString());
    }

    /// <summary>
    /// Write text to a file by path = ApplicationExt.SettingsDirectory
    /// </summary>
    /// <param name="title">Log title</param>
    /// <param name="text">Log text</param>
    public static void WriteText(string title, string text)
    {
      try
      {
        // Every entry is appended to one log.txt in the settings folder, and the file grows with
        // no limit.
        string logPath = Path.Combine(ApplicationExt.SettingsDirectory, fileName);

        using (StreamWriter sw = new StreamWriter(logPath, true))
        {
          sw.WriteLine(title + ": ");
          sw.WriteLine(text);
        }
      }
      catch (Exception)
      {
      }
    }
  }
}
