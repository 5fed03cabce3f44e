/*
 * Wraps a Canal2DParameter for editing. It keeps the base class's selected channel kind and the
 * parameter's kind in step. Name edits are checked against the optional source collection so that
 * names stay unique within it.
 */
using System;
using System.Globalization;
using System.Linq;
using TALBERO.Base;
using TALBERO.Data.View;
using TALBERO.Tmpl.Templates.Parameters;

namespace TALBERO.Tmpl.Templates.ViewModels
{
	public class Canal2DParameterViewModel : SelectCanalKindViewModel
	{
		const string DefaultName = "WF";

		/// <summary>
		/// The default constructor uses the name "WF" and the first available channel kind. First()
		/// throws if CanalKinds is empty. Without a SourceContainer, no duplicate check runs.
		/// </summary>
		public Canal2DParameterViewModel()
		{
			Data = new Canal2DParameter(DefaultName, CanalKinds.First().CanalKind);
			SetCanalKind(Data.Canal2DKind);
		}

		public Canal2DParameterViewModel(Canal2DParameter canal2DParameter, UniqueNameCollection<Canal2DParameter> sourceCollection)
		{
			Data = canal2DParameter;
			SourceContainer = sourceCollection;
			SetCanalKind(Data.Canal2DKind);
		}	

		public string Name
		{
			get
			{
				return Data.Name;
			}
			set
			{
				// A blank name always throws, even when the current name is already blank.
				if (string.IsNullOrWhiteSpace(value))
				{
					throw new ArgumentException(TemplateResource.EmptyName);
				}

				// The duplicate check runs only when the name actually changes. Re-entering the
				// current name does not trip over the parameter's own entry in the collection.
				if (value != Name)
				{
					if (SourceContainer != null && SourceContainer.FindByName(value) != null)
					{
						throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, TemplateResource.CanalMnemonicsExists, value));
					}

					Data.Name = value;

					RaisePropertyChanged(() => Name);
				}
			}
		}

		internal Canal2DParameter Data { get; private set; }

		internal UniqueNameCollection<Canal2DParameter> SourceContainer { get; set; }

		#region Overrides of SelectCanalKindViewModel

		/// <summary>
		/// A null selection leaves the parameter's previous kind unchanged.
		/// </summary>
		protected override void OnCanalKindChanged()
		{
			if (CanalKind != null)
			{
				Data.Canal2DKind = CanalKind.CanalKind;
			}
		}
		#endregion
	}
}
