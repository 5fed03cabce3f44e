/*
 * Handles an exception by telling the user about it, writing a timestamped text log under the
 * settings directory, and optionally running a save command. Process shows ExceptionPromptDialog
 * with a message from FormatUserMessage and a path from GetLogFilePath. It then writes the log
 * with CreateLog and runs SaveDataCommand if the dialog asked for it. Finally it turns the
 * dialog's StopRunning flag into a Continue or Stop result. ShowError uses the same path and log
 * writer but shows a caller-supplied message in a plain error box. Failures while logging are
 * shown to the user in an error box instead of being thrown.
 */
using System;
using System.Linq;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Printing;
using System.Resources;
using System.Runtime.Remoting;
using System.Security;
using System.Security.Policy;
using System.Windows.Media;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using TALBERO.Base;
using TALBERO.WPF;
using TALBERO.WPF.CommandPattern;
using TALBERO.WPF.Messages;

namespace TALBERO.Utilities
{
    /// <summary>
    /// 例外処理を管理します。
    /// </summary>
    public class ExceptionManager
    {
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public ExceptionManager()
        {
            SaveDataCommand = null;
        }

        /// <summary>
        /// 例外を処理します。
        /// </summary>
        public ExceptionManagerProcessingResult Process(Exception exception)
        {
            var filePath = GetLogFilePath();
            var message = FormatUserMessage(exception);
            // The path is computed before the log exists, so the dialog names a file that
            // CreateLog writes only after the dialog is closed.
            var dialog = new ExceptionPromptDialog(message, filePath);
            dialog.ShowDialog();
            CreateLog(filePath, exception);

            // The save command runs only when the dialog reports a save request and a command has
            // been assigned; with a null command, nothing is saved and nothing is reported.
            if (dialog.IsSavedData && SaveDataCommand != null)
            {
                // The context is disposed as soon as the command returns.
                using (var context = new CommandContext())
                {
                    SaveDataCommand.Execute(context);
                }
            }

            if (dialog.StopRunning)
            {
                return ExceptionManagerProcessingResult.Stop;
            }
            else
            {
                return ExceptionManagerProcessingResult.Continue;
            }
        }

        private static string FormatUserMessage(Exception exception)
        {
            // Only the listed types have their own message shown; every other exception gets the
            // generic InnerError resource text.
            if (ExternResourceException(exception))
            {
                return exception.Message;
            }
            else
            {
                return Resources.InnerError;
            }
        }

        private static bool ExternResourceException(Exception exception)
        {
            // Compares the exact runtime type, so a subclass of a listed type is not matched
            // unless that subclass is listed too.
            return externResourceExtensionTypes.Contains(exception.GetType());
        }

        private static string GetLogFilePath()
        {
            var directoryPath = ApplicationExt.SettingsDirectory + "\\ErrorReport";
            var now = DateTime.Now;
            // The "u" pattern formats the local time, without converting it, as yyyy-MM-dd
            // HH:mm:ssZ, to one-second resolution.
            var filename = now.ToString("u", CultureInfo.InvariantCulture);
            // Colons are not allowed in Windows file names, and the space is replaced as well,
            // giving yyyy-MM-dd_HH_mm_ssZ.
            filename = filename.Replace(':', '_');
            filename = filename.Replace(' ', '_');
            // Two calls within the same second produce the same path, and CreateLog then appends
            // to that one file.
            return directoryPath + "\\Error_ " + filename + ".txt";
        }

        private static void CreateLog(string filePath, Exception exception)
        {
            var error = String.Empty;

            try
            {
                var directoryPath = Path.GetDirectoryName(filePath);
                // A failure to create the directory only records a message; the write below is
                // still attempted.
                if (!Directory.Exists(directoryPath))
                {
                    try
                    {
                        Directory.CreateDirectory(directoryPath);
                    }
                    catch (System.Exception)
                    {
                        error = ErrorMessage(filePath, Resources.CanNotCreateDirectory);
                    }
                }

                try
                {
                    // The file is opened in append mode, so an existing file with the same name
                    // keeps its earlier entries.
                    using (var writer = new StreamWriter(filePath, true))
                    {
                        var now = DateTime.Now;
                        var dateTimeString = now.ToString("u", CultureInfo.InvariantCulture);
                        writer.WriteLine(dateTimeString);
                        writer.WriteLine(exception.ToString());
                        // Walks the InnerException chain from the outermost exception inward,
                        // writing each one after an "InnerException:" label until the chain
                        // reaches null.
                        for (var innerException = exception.InnerException;
                             innerException != null;
                             innerException = innerException.InnerException)
                        {
                            writer.WriteLine("InnerException:");
                            writer.WriteLine(innerException.ToString());
                        }
                        // Returning here on success skips the error report after the catch blocks,
                        // so a successful write shows no message box.
                        return;
                    }
                }
                catch (System.Exception)
                {
                    error = ErrorMessage(filePath, Resources.ErrorWriteFile);
                }
            }
            catch (PathTooLongException)
            {
                // The inner try blocks catch every exception, so only the calls before them can
                // lead to this handler.
                error = ErrorMessage(filePath, Resources.PathTooLong);
            }

            // error stays empty when nothing failed.
            if (!String.IsNullOrEmpty(error))
            {
                MessageBoxExt.ShowError(error);
            }
        }

        private static string ErrorMessage(string filePath, string error)
        {
            // Builds three lines: the generic could-not-create-log text, the target path, and the
            // specific cause.
            var message = Resources.CanNotCreateLogFile;
            message += "\n";
            message += filePath;
            message += "\n";
            message += error;

            return message;
        } 

        /// <summary>
        /// データを保存するコマンドを取得または設定します。
        /// </summary>
        public Command SaveDataCommand
        {
            get;
            set;
        }

        /// <summary>
        /// エラーを表示します。
        /// </summary>
        public static void ShowError(string message, Exception exception)
        {
            // Unlike Process, this shows the caller's message followed by the log prompt text and
            // the path, and only then writes the log.
            var fillePath = GetLogFilePath();
            var messageFormat = Resources.PromptLogMessage;

            var showMessage = message + "\n" + messageFormat + "\n" + fillePath;
            MessageBoxExt.ShowError(showMessage);
            CreateLog(fillePath, exception);
        }

        /// <summary>
        /// Types are matched exactly in ExternResourceException; adding a type here lets its own
        /// Message reach the user in the prompt dialog.
        /// </summary>
        private static Type[] externResourceExtensionTypes = new[]
        {
            typeof(BadImageFormatException),
            typeof(ConfigurationException),
            typeof(DirectoryNotFoundException),
            typeof(EndOfStreamException),
            typeof(FileNotFoundException),
            typeof(FileLoadException),
            typeof(PathTooLongException),
            typeof(OutOfMemoryException),
            typeof(PrintSystemException),
            typeof(MissingSatelliteAssemblyException),
            typeof(PolicyException),
            typeof(XmlSyntaxException),
            typeof(UnauthorizedAccessException),
            typeof(InvalidWmpVersionException),
            typeof(XmlSchemaException),
            typeof(XmlException),
            typeof(XsltException),
        };
    }
}
