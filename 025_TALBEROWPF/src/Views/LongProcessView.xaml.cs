using System;
using System.ComponentModel;
using System.Windows;

namespace TALBERO.WPF.Views
{
    /// <summary>
    /// Runs a LongProcessViewModel's process as soon as the window is shown and shows its step,
    /// progress, times and, at the end, its result message. Closing the window before the process
    /// has completed cancels it.
    /// </summary>
    public partial class LongProcessView : Dialog
    {
        private readonly LongProcessViewModel viewModel;

        public LongProcessView(LongProcessViewModel viewModel)
        {
            if (viewModel == null)
                throw new ArgumentNullException("viewModel");

            this.viewModel = viewModel;
            InitializeComponent();
            DataContext = viewModel;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            viewModel.Run();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            if (!viewModel.ProcessCompleted)
                viewModel.CancelProcess.Execute();
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
