/*
 * Wizard step 3 of 3: assigns a 2D channel kind to each loadable 2D channel of one data
 * specification within one logical file. Each page is built for a (logical file, specification)
 * index pair, and Canals wraps that specification's 2D data specs. When the selection changes, the
 * command that copies one channel's kind to all selected channels is refreshed. Saving a template
 * writes mnemonic and kind pairs, and applying a template reads the kinds back by mnemonic. Next
 * walks forward to the next specification that has loadable 2D channels. That gives one page per
 * such specification and null after the last one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using TALBERO.Base;
using TALBERO.Data;
using TALBERO.Data.View;
using TALBERO.Reading;
using TALBERO.Reading.Templates;
using TALBERO.Tmpl.Templates;
using TALBERO.Tmpl.Templates.Parameters;

namespace TALBERO.Files.LIS.Import
{
	internal class LisCanal2DParametersViewModel : Canal2DParametersPageViewModel
	{
		/// <summary>
		/// Indices into LogicalFileSet and into that logical file's SpecificationSet. Together they
		/// pick the specification this page edits.
		/// </summary>
		private int logicalFileIndex;
		private int specificationIndex;

		public LisCanal2DParametersViewModel(LISFile lisFile, int logicalFileIndex, int specificationIndex)
			: base(lisFile)
		{
            this.FileFormat = LisIdentifierResource.Extensions;
			this.logicalFileIndex = logicalFileIndex;
			this.specificationIndex = specificationIndex;

			// InitCanals reads the two indices, so it must run after they are stored.
			InitCanals();
			// The command is created before the selection collection, so OnSelectedCanalsChanged
			// always has a command to refresh.
			SetEqualsCanalKindCommand = new DelegateCommand<LisLoadableCanal2DViewModel>(OnSetEqualsCanalKind, OnCanSetEqualsCanalKind);
			ObservableCollection<LisLoadableCanal2DViewModel> selectedItems = new ObservableCollection<LisLoadableCanal2DViewModel>();
			selectedItems.CollectionChanged += OnSelectedCanalsChanged;
			SelectedCanals = selectedItems;
			// The page starts with the template stored in the logical file's parameters.
			SelectedTemplate = lisFile.LogicalFileSet[logicalFileIndex].Parameters.Template;
		}

		private void InitCanals()
		{
			LISFile lisFile = Model as LISFile;
			Canals = new ObservableCollection<LisLoadableCanal2DViewModel>();
			IEnumerable<DataSpec> loadableCanals = lisFile.LogicalFileSet[logicalFileIndex].SpecificationSet[specificationIndex].Select2DCanals();
			foreach (DataSpec canals in loadableCanals)
			{
				LisLoadableCanal2DViewModel loadCanal = new LisLoadableCanal2DViewModel(canals);
				loadCanal.PropertyChanged += OnCanalViewModelPropertyChanged;
				Canals.Add(loadCanal);
			}
		}

		public IList<LisLoadableCanal2DViewModel> Canals { get; private set; }
		public IList<LisLoadableCanal2DViewModel> SelectedCanals { get; private set; }
		public DelegateCommand<LisLoadableCanal2DViewModel> SetEqualsCanalKindCommand { get; private set; }
		private void OnSetEqualsCanalKind(LisLoadableCanal2DViewModel canalViewModel)
		{
			SetEqualsKind(canalViewModel.CanalKind, SelectedCanals);
		}

		/// <summary>
		/// The command is enabled only when two or more channels are selected and the clicked
		/// channel is one of them. For example, with A and B selected, clicking on A copies A's
		/// kind to both.
		/// </summary>
		private bool OnCanSetEqualsCanalKind(LisLoadableCanal2DViewModel canalViewModel)
		{
			return SelectedCanals.Count > 1 && SelectedCanals.Contains(canalViewModel);
		}

		private static void SetEqualsKind(Canal2DKindViewModel canal2DKindViewModel,
			IEnumerable<LisLoadableCanal2DViewModel> selectedCanals)
		{
			// Works on a snapshot of the selection, so selection changes raised while kinds are
			// being set do not disturb the loop. A null source kind clears the kind on every
			// selected channel.
			List<LisLoadableCanal2DViewModel> source = new List<LisLoadableCanal2DViewModel>(selectedCanals);
			foreach (LisLoadableCanal2DViewModel selectedCanal in source)
			{
				Canal2DKind kind = null;
				if (canal2DKindViewModel != null)
				{
					kind = canal2DKindViewModel.CanalKind;
				}

				selectedCanal.SetCanalKind(kind);
			}
		}

		protected override void OnTemplateSaved(object obj, EventArgs e)
		{
			TemplateSelectionViewModel selection = obj as TemplateSelectionViewModel;
			if (selection == null || selection.SelectedTemplate == null)
				return;

			ParametersTemplate template = selection.SelectedTemplate;
			// The template's 2D parameters are replaced completely. Channels without a kind are
			// not written, and nothing changes when the selection or its template is null.
			template.Canal2DParameters.Clear();
			foreach (LisLoadableCanal2DViewModel canal in Canals)
			{
				if (canal.CanalKind != null)
					template.Canal2DParameters.Add(new Canal2DParameter(canal.Mnemonics, canal.CanalKind.CanalKind));
			}
		}

		protected override void OnTemplateApplied(object obj, EventArgs e)
		{
			// Works on a copy because a CanalKind change notification removes and reinserts that
			// channel in Canals.
			List<LisLoadableCanal2DViewModel> canals = new List<LisLoadableCanal2DViewModel>(Canals);
			foreach (LisLoadableCanal2DViewModel canal in canals)
			{
				Canal2DKind kind = SelectedTemplate.GetCanalKind(canal.Mnemonics);
				canal.SetCanalKind(kind);
			}

		}

		private void OnCanalViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			LisLoadableCanal2DViewModel canalViewModel = sender as LisLoadableCanal2DViewModel;
			// Removing and reinserting the channel at the same index makes the observable
			// collection raise remove and add notifications, so bound views redraw that row.
			if (e.PropertyName == PropertyExpression.GetName<Canal2DKindViewModel>(() => canalViewModel.CanalKind))
			{
				var index = Canals.IndexOf(canalViewModel);
				Canals.RemoveAt(index);
				Canals.Insert(index, canalViewModel);
			}
		}

		private void OnSelectedCanalsChanged(object sender, EventArgs e)
		{
			SetEqualsCanalKindCommand.RaiseCanExecuteChanged();
		}

		public override string Title
		{
			// The step and step-count numbers are joined with space characters, giving "step 3
			// from 3" followed by a line break and the page heading.
			get { return LISResources.step + ' ' + 3 + ' ' + LISResources.stepFrom + ' ' + 3+'\n' + LISResources.Canal2DParameters; }
		}

		protected override SelectUserDataViewModel Next()
		{
			LISFile lisFile = Model as LISFile;
			// The search starts at the next specification of the current logical file. In later
			// logical files it starts from specification 0. For example, from (0, 2) in a logical
			// file with three specifications it goes straight to (1, 0), (1, 1) and so on.
			int specIndex = this.specificationIndex + 1;
			for (int lIndex = this.logicalFileIndex; lIndex < lisFile.LogicalFileSet.Count; lIndex++)
			{

				for (int sIndex = specIndex; sIndex < lisFile.LogicalFileSet[lIndex].SpecificationSet.Count; sIndex++)
				{
					if (lisFile.LogicalFileSet[lIndex].SpecificationSet[sIndex].ExistLoadable2DCanals())
					{
						return new LisCanal2DParametersViewModel(lisFile, lIndex, sIndex);
					}
				}
				specIndex = 0;
			}
			return null;
		}
	}
}
