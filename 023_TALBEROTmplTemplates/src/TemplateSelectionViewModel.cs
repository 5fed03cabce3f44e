/*
 * Backs a template picker that saves the current settings under a typed name and applies an
 * existing template by name. The list comes from the shared FormatTemplates store, filtered by
 * FileFormat. Typing a name or picking a template updates TemplateName, which refreshes whether
 * Save and Apply can run. Saving updates or creates the template, raises OnTemplateSaved, and
 * persists the store. Applying only raises OnTemplateApplied, so handlers must read TemplateName
 * or SelectedTemplate themselves. The Templates command opens the full editing dialog and
 * refreshes the list afterward.
 */
using System;
using System.ComponentModel;
using TALBERO.Base;
using TALBERO.Tmpl.Templates.Parameters;
using System.Windows;
 
namespace TALBERO.Tmpl.Templates
{
	public class TemplateSelectionViewModel : INotifyPropertyChanged
	{

		public event EventHandler OnTemplateSaved;

		public event EventHandler OnTemplateApplied;

		public TemplateSelectionViewModel()
		{
			ApplyTemplateCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(OnApplyTemplate, CanApplyTemplate);
			SaveToTemplateCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(OnSaveToTemplate, CanSaveToTemplate);
			OnTemplatesClickCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(OnTemplatesClick);
		}

		public TemplatesDialogTabIndex TabSelectedIndex
		{
			get
			{
				return tabSelectedIndex;
			}

			set
			{
				tabSelectedIndex = value;
			}
		}

		TemplatesDialogTabIndex tabSelectedIndex;

		public string FileFormat
		{
			get
			{
				return fileFormat;
			}

			set
			{
				// Templates depends on FileFormat, so its change is raised as well.
				if (fileFormat != value)
				{
					fileFormat = value;

					RaisePropertyChanged("FileFormat");
					RaisePropertyChanged("Templates");
				}
			}
		}

		string fileFormat;

		public UniqueNameCollection<ParametersTemplate> Templates
		{
			get
			{
				// With no format set, the full unfiltered list is shown.
				if (string.IsNullOrEmpty(FileFormat)) return FormatTemplates.Templates;
				return FormatTemplates.GetTemplatesByFormat(FileFormat);
			}
		}

		public ParametersTemplate SelectedTemplate
		{
			get
			{
				return selectedTemplate;
			}
			set
			{
				if (selectedTemplate != value)
				{
					selectedTemplate = value;

					// Selecting null keeps the last typed name, so the Save and Apply commands
					// keep their state.
					if (selectedTemplate != null)
					{
						TemplateName = selectedTemplate.Name;
					}
				}
			}
		}

		ParametersTemplate selectedTemplate;

		public string TemplateName
		{
			get
			{
				return templateName;
			}
			set
			{
				if (templateName != value)
				{
					templateName = value;
					// Both commands test TemplateName, so their enabled state must be rechecked on
					// every edit.
					this.SaveToTemplateCommand.RaiseCanExecuteChanged();
					this.ApplyTemplateCommand.RaiseCanExecuteChanged();
				}
			}
		}

		string templateName;

		public Microsoft.Practices.Prism.Commands.DelegateCommand SaveToTemplateCommand { get; private set; }
		void OnSaveToTemplate()
		{
			// The name is looked up in the full store, not in the filtered list. A name taken by a
			// template of another format is reused and that template's format is overwritten.
			ParametersTemplate template = FormatTemplates.Templates.FindByName(TemplateName);
			if (template != null)
			{
				template.FileFormat = FileFormat;
				SelectedTemplate = template;

				if (OnTemplateSaved != null)
				{
					OnTemplateSaved(this, new EventArgs());
				}
			}
			else
			{
				ParametersTemplate newTemplate = new ParametersTemplate(TemplateName);
				newTemplate.FileFormat = FileFormat;
				// The backing field is set before the event fires, so handlers reading
				// SelectedTemplate see the new template before it is added to the store.
				selectedTemplate = newTemplate;

				if (OnTemplateSaved != null)
				{
					OnTemplateSaved(this, new EventArgs());
				}

				FormatTemplates.Templates.Add(newTemplate);
				SelectedTemplate = newTemplate;
			}

			// The store is saved whether an existing template was updated or a new one was
			// created.
			FormatTemplates.Save();

			this.RaisePropertyChanged("Templates");
		}
		bool CanSaveToTemplate()
		{
			return !string.IsNullOrWhiteSpace(TemplateName);
		}
    
		public Microsoft.Practices.Prism.Commands.DelegateCommand ApplyTemplateCommand { get; private set; }
		bool CanApplyTemplate()
		{
			// Apply is enabled only when the name matches a stored template of any format.
			ParametersTemplate template = FormatTemplates.Templates.FindByName(TemplateName);
			return !string.IsNullOrWhiteSpace(TemplateName) && template != null;
		}
		void OnApplyTemplate()
		{
			ParametersTemplate template = FormatTemplates.Templates.FindByName(TemplateName);

			if (template != null)
			{
				if (OnTemplateApplied != null)
				{
					OnTemplateApplied(this, new EventArgs());
				}
			}
		}

		public Microsoft.Practices.Prism.Commands.DelegateCommand OnTemplatesClickCommand { get; private set; }
		void OnTemplatesClick()
		{
			// The dialog's view model is disposed once the modal dialog closes.
			using (var templatesViewModel = new ViewModels.TemplatesViewModel())
			{
				TemplatesDialog dlg = new TemplatesDialog(templatesViewModel);
				dlg.tabControl.TabSelectedIndex = (int)TabSelectedIndex;
				dlg.ShowDialog();

				// The dialog may have added, renamed or deleted templates, so bindings reread the
				// list.
				this.RaisePropertyChanged("Templates");
			}
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string name)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

		#endregion
	}
}
