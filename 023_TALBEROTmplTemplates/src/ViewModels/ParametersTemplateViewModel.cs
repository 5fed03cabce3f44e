/*
 * Presents a ParametersTemplate as a list item. Name and Label come from the template's name, and
 * Key combines ListId with that name. Name edits go through attribute validation, and the template
 * is changed only when the value differs.
 */
using System;
using TALBERO.Base;
using TALBERO.Tmpl.Templates.Parameters;
using TALBERO.Tmpl.Templates.ViewModels;

namespace TALBERO.Tmpl.Templates.ViewModels
{
	public class ParametersTemplateViewModel : ListItemViewModel
	{
		#region Constructors

		public ParametersTemplateViewModel()
		{
			TemplateData = new ParametersTemplate(TemplateResource.NewTemplateName);
		}

		public ParametersTemplateViewModel(ParametersTemplate templateData)
		{
			TemplateData = templateData;
		}

		#endregion

		#region Properties

		[NotNull(ErrorMessageResourceName = "EmptyName", ErrorMessageResourceType = typeof(TemplateResource))]
		public string Name
		{
			get
			{
				return TemplateData.Name;
			}
			set
			{
				// Validation runs before the equality check, so an invalid value throws even when
				// it equals the current name.
				ModelValidator.Validate(GetType(), this, "Name", value);

				if (value != Name)
				{
					TemplateData.Name = value;

					RaisePropertyChanged(() => Name);
				}
			}
		}

		public ParametersTemplate TemplateData { get; set; }
		#endregion

		#region Overrides of ListItemViewModel

		public override string Label => Name;

		/// <summary>
		/// The key is built on each read. Renaming the template changes its key.
		/// </summary>
		public override IEquatable<ListItemViewModel> Key => new TwoStringKey(ListId, Name);

		#endregion Overrides of ListItemViewModel
	}
}
