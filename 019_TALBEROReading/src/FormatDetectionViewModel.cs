/*
 * View models for the format-detection step. The step model builds one per-file entry from a
 * dictionary keyed by file name. Each entry classifies its detection result and lists the
 * candidate loaders. An entry's selected format writes through to the shared
 * FormatDetectionLoaders object, so a choice made in the view changes which loader that object
 * holds as selected.
 */
using System;
using System.Collections.Generic;
using TALBERO.Base;
using TALBERO.Data;
using System.IO;
using System.Xml.Serialization;

namespace TALBERO.Reading
{
	public class FormatDetectionViewModel : DataLoadStepViewModel
	{
		private readonly List<FileFormatDetectionViewModel> fileFormatViewModels =
			new List<FileFormatDetectionViewModel>();

		internal FormatDetectionViewModel(IDictionary<string, FormatDetectionLoaders> dictionary)
		{
			foreach (var pair in dictionary)
			{
				fileFormatViewModels.Add(new FileFormatDetectionViewModel(pair.Key, pair.Value));
			}
		}

		public override string Title
		{
			get { return DataLoadResources.FilesFormatsDetecting; }
		}

		public IList<FileFormatDetectionViewModel> FileFormatViewModels
		{
			get { return fileFormatViewModels; }
		}
	}

	public class FileFormatDetectionViewModel
	{
		private readonly List<FormatLoaderViewModel> possibleFormats = new List<FormatLoaderViewModel>();
		private FormatDetectionLoaders formatDetectionLoaders;
		private FormatLoaderViewModel selectedFormat;

		internal FileFormatDetectionViewModel(string fileName, FormatDetectionLoaders formatDetectionLoaders)
		{
			this.formatDetectionLoaders = formatDetectionLoaders;
			FileName = Path.GetFileName(fileName);
			// Exactly one sure loader gives Defined, and no sure and no possible loaders gives
			// Unknown. Anything else, such as two sure loaders or only possible ones, stays
			// Ambiguous.
			State = FormatDetectionState.Ambiguous;

			if (formatDetectionLoaders.SureLoaders.Count == 1)
			{
				State = FormatDetectionState.Defined;
			}
			else if (formatDetectionLoaders.SureLoaders.Count == 0 &&
				formatDetectionLoaders.PossibleLoaders.Count == 0)
			{
				State = FormatDetectionState.Unknown;
			}

			// Sure loaders are listed before possible ones, and each group keeps its own order.
			foreach (var loader in formatDetectionLoaders.SureLoaders)
			{
				PossibleFormats.Add(new FormatLoaderViewModel(loader));
			}
			foreach (var loader in formatDetectionLoaders.PossibleLoaders)
			{
				PossibleFormats.Add(new FormatLoaderViewModel(loader));
			}
			// An existing selection is matched by reference against the wrapping view models; if
			// none matches, nothing is selected. Assigning the field directly here skips the
			// setter, so nothing is written back to the loaders object.
			if (formatDetectionLoaders.SelectedLoader != null)
			{
				foreach (var formatLoaderViewModel in PossibleFormats)
				{
					if (formatLoaderViewModel.Loader == formatDetectionLoaders.SelectedLoader)
					{
						this.selectedFormat = formatLoaderViewModel;
						break;
					}
				}
			}
		}

		public FormatDetectionState State { get; private set; }
		public string FileName { get; private set; }

		public IList<FormatLoaderViewModel> PossibleFormats
		{
			get { return possibleFormats; }
		}

		public FormatLoaderViewModel SelectedFormat
		{
			get { return selectedFormat; }
			set
			{
				selectedFormat = value;
				if (selectedFormat != null)
				{
					this.formatDetectionLoaders.SelectedLoader = selectedFormat.Loader;
				}
				else
				{
					this.formatDetectionLoaders.SelectedLoader = null;
				}
			}
		}

		public string FormatName
		{
			get
			{
				if (SelectedFormat != null)
					return SelectedFormat.ToString();
				return "";
			}
		}

	}

	internal class DataLoadResourceEnumConverter : ResourceEnumConverter
	{
		public DataLoadResourceEnumConverter(Type type)
			: base(type, DataLoadResources.ResourceManager)
		{
		}
	}
}
