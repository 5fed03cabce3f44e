/*
 * Code-behind for the template management dialog. Most buttons forward to commands on the
 * TemplatesViewModel used as DataContext. Add appends a new template item directly. Import and
 * export run a chain of modal dialogs: pick a file and select items for import, or select items
 * and pick a file for export. Any cancel or empty result stops the chain. Templates are saved
 * through the static TemplatesViewModel.Save when the window closes.
 */
using Microsoft.Win32;
using System.Linq;
using TALBERO.Tmpl.Templates.ViewModels;
using TALBERO.WPF.Messages;
using TALBERO.WPF.Views;
using TALBERO.WPF.Controls;

namespace TALBERO.Tmpl.Templates
{	
	public partial class TemplatesDialog : TALBERO.WPF.Views.Dialog
	{
		public TemplatesDialog(TemplatesViewModel viewModel)
		{
			this.InitializeComponent();
  
			this.DataContext = viewModel;
		}

		protected override void OnClosed(System.EventArgs e)
		{
			base.OnClosed(e);

			// Saving runs after base.OnClosed, so closing the dialog in any way persists the
			// edits.
			TemplatesViewModel.Save();
		}

		#region Events

		private void OnRenameTemplateClick(object sender, System.Windows.RoutedEventArgs e)
		{
			var viewModel = this.DataContext as TemplatesViewModel;

			viewModel.RenameCommand.Execute();
		}

		private void OnAddTemplateClick(object sender, System.Windows.RoutedEventArgs e)
		{
			var viewModel = (this.DataContext as TemplatesViewModel);

			// A new item starts with the default template name from the resources.
			ParametersTemplateViewModel item = new ParametersTemplateViewModel();
			viewModel.Templates.Add(item);
		}

		private void OnCopyClick(object sender, System.Windows.RoutedEventArgs e)
		{
			var viewModel = (this.DataContext as TemplatesViewModel);

			viewModel.CopyCommand.Execute();
		}

		private void OnDelClick(object sender, System.Windows.RoutedEventArgs e)
		{
			var viewModel = (this.DataContext as TemplatesViewModel);

			viewModel.DelCommand.Execute();
		}

		private void OnImportClick(object sender, System.Windows.RoutedEventArgs e)
		{
			// If validation of the current edits fails, the import is abandoned before any file
			// dialog opens.
			if (!this.ShowValidateMessage()) return;

			var dlg = new OpenFileDialog();
			dlg.Filter = TemplatesViewModel.TemplatesFileFilter;

			if (dlg.ShowDialog() == true)
			{
				var templates = TemplatesViewModel.LoadTemplates(dlg.FileName);

				// A file that cannot be loaded and a file with no templates both show the same
				// warning, which names the file.
				if (templates == null || templates.Count() == 0)
				{
					MessageBoxExt.ShowWarning(string.Format(TemplateResource.LoadTemplatesNotExist, dlg.FileName));
					return;
				}

				var vmodel = new SelectObjectListViewModel<ParametersTemplateViewModel>(templates);
				var selectDlg = new SelectObjectListDialog(TemplateResource.SelectTemplatesForLoad, vmodel);
				var selectDlgResult = selectDlg.ShowDialog();

				// The method returns when the selection dialog is cancelled (false) or closed
				// without a result (null). Only an explicit true continues.
				if (!selectDlgResult.GetValueOrDefault() || !selectDlgResult.HasValue)
				{
					return;
				}

				TemplatesViewModel viewModel = this.DataContext as TemplatesViewModel;

				// Only the items checked in the selection dialog are imported.
				viewModel.Import(vmodel.SelectedItems);
			}
		}

		private void OnExportClick(object sender, System.Windows.RoutedEventArgs e)
		{
			if(!this.ShowValidateMessage()) return;

			var viewModel = (this.DataContext as TemplatesViewModel);
			// Export offers every template in the view model, and the user checks the ones to
			// write.
			SelectObjectListViewModel<ParametersTemplateViewModel> vmodel = new SelectObjectListViewModel<ParametersTemplateViewModel>(viewModel.Templates);

			SelectObjectListDialog dlg = new SelectObjectListDialog(TemplateResource.SelectTemplatesForExport, vmodel);
			var dlgResult = dlg.ShowDialog();
			if(!dlgResult.GetValueOrDefault() || !dlgResult.HasValue)
			{
				return;
			}

			SaveFileDialog dlgSave = new SaveFileDialog();
			dlgSave.Filter = TemplatesViewModel.TemplatesFileFilter;
			var dlgSaveResult = dlgSave.ShowDialog();
			if (dlgSaveResult.GetValueOrDefault() && dlgSaveResult.HasValue)
			{
				// Export reports failure through its return value rather than by throwing, and a
				// false result shows an error naming the file.
				if (!TemplatesViewModel.Export(dlgSave.FileName, vmodel.SelectedItems))
				{
					MessageBoxExt.ShowError(string.Format(TemplateResource.ExportTemplateError, dlgSave.FileName));
				}
			}
		}
		#endregion
	}
}
