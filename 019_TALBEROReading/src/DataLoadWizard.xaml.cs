/*
 * Shows the data load wizard dialog bound to a DataLoadManagerViewModel and mirrors the view
 * model's long-running work with a wait message: ProcessRunning shows it over this window, and
 * ProcessClosed closes it. Closing the dialog runs the view model's cancel command before the base
 * close handling.
 */
using System;
using System.Windows;
using TALBERO.WPF.Views;
using TALBERO.WPF.Utils;


namespace TALBERO.Reading
{
  /// <summary>
  /// Interaction logic for DataLoadWizard.xaml
  /// </summary>
  public partial class DataLoadWizard : Dialog
  {
    public DataLoadWizard(DataLoadManagerViewModel viewModel)
    {
      InitializeComponent();

      DataContext = viewModel;
      viewModel.ProcessClosed += OnViewModelProcessClosed;
      viewModel.ProcessRunning+=OnViewModelProcessRunning;
    }

    void OnViewModelProcessRunning(object sender, EventArgs e)
    {
      WaitMessage.Show(this);
    }

    void OnViewModelProcessClosed(object sender, EventArgs e)
    {
      WaitMessage.Close();
    }

    protected override void OnClosed(EventArgs e)
    {
      DataLoadManagerViewModel vm = DataContext as DataLoadManagerViewModel;
      vm.CancelCommand.Execute();

      base.OnClosed(e);
    }
  }
}
