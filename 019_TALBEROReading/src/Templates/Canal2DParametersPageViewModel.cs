/*
 * Page model that attaches a template selection to a data file's user-data page, opened on the
 * export tab. Its saved and applied events go to virtual handlers that do nothing here and can be
 * overridden by subclasses.
 */
using System;
using TALBERO.Reading.ParametersLoad;
using TALBERO.Tmpl.Templates;
using TALBERO.Tmpl.Templates.Parameters;

namespace TALBERO.Reading.Templates
{
	public class Canal2DParametersPageViewModel : SelectUserDataViewModel
	{
		public Canal2DParametersPageViewModel(DataFile file)
			: base(file)
		{
			// This runs from the constructor, so FileFormat and SelectedTemplate, which both read
			// through TemplateSelection, are usable once construction ends.
			InitTemplateSelection();
		}

		private void InitTemplateSelection()
		{
			TemplateSelection = new TemplateSelectionViewModel();
			TemplateSelection.FileFormat = FileFormat;
			TemplateSelection.TabSelectedIndex = TemplatesDialogTabIndex.Export;

			TemplateSelection.OnTemplateSaved += new EventHandler(OnTemplateSaved);
			TemplateSelection.OnTemplateApplied += new EventHandler(OnTemplateApplied);
		}

		public TemplateSelectionViewModel TemplateSelection { get; private set; }

		public ParametersTemplate SelectedTemplate
		{
			get { return TemplateSelection.SelectedTemplate; }
			set { TemplateSelection.SelectedTemplate = value; }
		}

		protected virtual void OnTemplateSaved(Object sender, EventArgs e)
		{	
		}

		protected virtual void OnTemplateApplied(Object sender, EventArgs e)
		{
		}

		protected string FileFormat
		{
			get { return TemplateSelection.FileFormat; }
			set { TemplateSelection.FileFormat = value; }
		}


	}
}
