/*
 * Modal prompt that shows an error message and log path, then reports the user's choices through
 * StopRunning and IsSavedData. ExceptionManager.Process reads these flags after ShowDialog returns
 * and turns them into an ExceptionManagerProcessingResult.
 */
using System.Windows;
using TALBERO.WPF.Views;

namespace TALBERO.Utilities
{
    /// <summary>
    /// エラー情報の保存を促すダイアログを処理します。
    /// </summary>
    public partial class ExceptionPromptDialog : Dialog
    {
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public ExceptionPromptDialog(string message, string filePath)
        {
            Message = message;
            FilePath = filePath;
            StopRunning = false;
            IsSavedData = false;

            // Set before InitializeComponent so the XAML bindings resolve against this object;
            // these auto-properties raise no change notifications, so bindings see only the values
            // present when they first read them.
            DataContext = this;

            InitializeComponent();
        }

        private void OnStop(object sender, RoutedEventArgs e)
        {
            // This is the only handler shown that sets StopRunning, which makes Process return
            // Stop.
            StopRunning = true;

            DialogResult = true;
            Close();
        }

        public string Message
        {
            get;
            set;
        }

        public string FilePath
        {
            get;
            set;
        }

        public bool StopRunning
        {
            get;
            set;
        }

        public bool IsSavedData
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 例外処理の結果を表します。
    /// </summary>
    public enum ExceptionManagerProcessingResult
    {
        /// <summary>
        /// 例外を無視してプログラムを継続します。
        /// </summary>
        Continue,

        /// <summary>
        /// プログラムを終了します。
        /// </summary>
        Stop
    }
}
