/*
 * Base dialog window, centred on screen, that takes a ViewModel as DataContext and disposes it
 * when the window closes. OnOK runs three checks in order: the DataContext's IDataErrorInfo.Error,
 * ShowValidateMessage, then the overridable ValidateData. Only when all pass does it set
 * DialogResult true and close.
 */
using System.Windows;
using TALBERO.WPF.Messages;
using TALBERO.WPF.ViewModels;
using TALBERO.WPF.Controls;

namespace TALBERO.WPF.Views
{
    /// <summary>
    /// 对话框基类
    /// </summary>
    public class Dialog : View
    {
        public Dialog()
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        public Dialog(ViewModel viewModel)
            : this()
        {
            DataContext = viewModel;
        }

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);
            var viewModel = DataContext as ViewModel;
            if (viewModel != null)
            {
                viewModel.Dispose();
            }
        }

        internal void OnOK()
        {
            if (!ValidateDataError())
            {
                return;
            }

            if (this.ShowValidateMessage() && ValidateData())
            {
                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// 校验数据
        /// </summary>
        /// <returns>true或false</returns>
        protected bool ValidateDataError()
        {
            var dataError = DataContext as System.ComponentModel.IDataErrorInfo;
            if (dataError != null)
            {
                string error = dataError.Error;
                // A null or empty Error means valid, as does a DataContext without IDataErrorInfo.
                if (!string.IsNullOrEmpty(error))
                {
                    MessageBoxExt.ShowError(error, Title);
                    return false;
                }
            }
            return true;
        }
        protected virtual bool ValidateData()
        {
            return true;
        }

        public override void BeginInit()
        {
            // Set before base.BeginInit, so a Background given in XAML during initialization
            // overrides it.
            this.Background = SystemColors.ControlBrush;

            base.BeginInit();
        }
    }
}
