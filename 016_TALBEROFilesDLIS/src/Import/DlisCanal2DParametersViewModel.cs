/*
 * Wizard page for choosing how the 2D channels of one frame in one logical file are shown. It
 * wraps each channel in a view model and can copy one channel's kind to every selected channel. It
 * also saves kinds into, and applies them from, a parameters template keyed by mnemonic. Next
 * moves on to the next frame, in this or a later logical file, that has loadable 2D channels, and
 * builds a new page for it.
 */
using System.Linq;
using TALBERO.Reading;
using TALBERO.Reading.Templates;

namespace TALBERO.Files.DLIS.Import
{
    class DlisCanal2DParametersViewModel : Canal2DParametersPageViewModel
    {
        private int logicalFileIndex;
        private int frameIndex;
        /// <summary>
        /// The indexes must be stored before InitCanals, which reads them, and Canals is filled
        /// before the template is applied.
        /// </summary>
        public DlisCanal2DParametersViewModel(DLISFile dlisFile, int logicalFileIndex, int FrameIndex)
            : base(dlisFile)
        {
            FileFormat = IdentifierResource.Extensions;
            this.logicalFileIndex = logicalFileIndex;
            this.frameIndex = FrameIndex;
            InitCanals();
            SetEqualsCanalKindCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<DlisLoadableCanal2DViewModel>(OnSetEqualsCanalKind, OnCanSetEqualsCanalKind);
            System.Collections.ObjectModel.ObservableCollection<DlisLoadableCanal2DViewModel> selectedCanals = new System.Collections.ObjectModel.ObservableCollection<DlisLoadableCanal2DViewModel>();
            selectedCanals.CollectionChanged += OnSelectedCanalsChanged;
            SelectedCanals = selectedCanals;
            // Starts from the template stored in this logical file's parameters.
            TemplateSelection.SelectedTemplate = dlisFile.DlisReader.LogicalFiles[logicalFileIndex].Parameters.Template;
            TemplateSelection.ApplyTemplateCommand.Execute();
        }

        /// <summary>
        /// Each channel view model is subscribed to PropertyChanged, so a change of its kind
        /// refreshes its row in Canals.
        /// </summary>
        private void InitCanals()
        {
            DLISFile dlisFile = Model as DLISFile;
            Canals = new System.Collections.ObjectModel.ObservableCollection<DlisLoadableCanal2DViewModel>();
            var canals = dlisFile.DlisReader.LogicalFiles[logicalFileIndex].Frames[frameIndex].Select2DCanals();
            foreach (var canal in canals)
            {
                var canalVm = new DlisLoadableCanal2DViewModel(canal);
                canalVm.PropertyChanged += OnCanalViewModelPropertyChanged;
                Canals.Add(canalVm);
            }
        }
        /// <summary>
        /// Каналы
        /// </summary>
        public System.Collections.Generic.IList<DlisLoadableCanal2DViewModel> Canals { get; private set; }
        /// <summary>
        /// Выбранные каналы, согласно которым задается вид в дереве. Например при создании разверток.
        /// </summary>
        public System.Collections.Generic.IList<DlisLoadableCanal2DViewModel> SelectedCanals { get; private set; }
        /// <summary>
        /// Команда прописывающая вид кривой в каждый из выбранных каналов (кроме данного)
        /// </summary>
        public Microsoft.Practices.Prism.Commands.DelegateCommand<DlisLoadableCanal2DViewModel> SetEqualsCanalKindCommand { get; private set; }

        /// <summary>
        /// Sets the given channel's kind on every channel in SelectedCanals, the given one among
        /// them.
        /// </summary>
        private void OnSetEqualsCanalKind(DlisLoadableCanal2DViewModel canalViewModel)
        {
            SetEqualsKind(canalViewModel.CanalKind, SelectedCanals);
        }

        private bool OnCanSetEqualsCanalKind(DlisLoadableCanal2DViewModel canalViewModel)
        {
            // The command is enabled only when at least two channels are selected and the given
            // one is among them; with a single selection it returns false.
            return (SelectedCanals.Count > 1 && SelectedCanals.Contains(canalViewModel));
        }

        private static void SetEqualsKind(TALBERO.Data.View.Canal2DKindViewModel canal2DKindViewModel, System.Collections.Generic.IEnumerable<DlisLoadableCanal2DViewModel> selectedCanals)
        {
            // Works on a snapshot, so the loop runs over a fixed list even if the selection
            // changes while kinds are being set.
            System.Collections.Generic.List<DlisLoadableCanal2DViewModel> canalViewModels = selectedCanals.ToList();
            foreach (DlisLoadableCanal2DViewModel canalVM in canalViewModels)
            {
                TALBERO.Data.Canal2DKind Canal2DKind = null;
                // A null view model clears the kind on all selected channels.
                if (canal2DKindViewModel != null)
                    Canal2DKind = canal2DKindViewModel.CanalKind;
                canalVM.SetCanalKind(Canal2DKind);
            }
        }

        /// <summary>
        /// Replaces the template's 2D parameters with one entry per channel that has a kind;
        /// channels without a kind are left out.
        /// </summary>
        protected override void OnTemplateSaved(object obj, System.EventArgs e)
        {
            TALBERO.Tmpl.Templates.TemplateSelectionViewModel templateSelection = obj as TALBERO.Tmpl.Templates.TemplateSelectionViewModel;
            if (templateSelection == null || templateSelection.SelectedTemplate == null)
                return;
            TALBERO.Tmpl.Templates.Parameters.ParametersTemplate template = templateSelection.SelectedTemplate;
            template.Canal2DParameters.Clear();
            foreach (DlisLoadableCanal2DViewModel canal in Canals)
            {
                if (canal.CanalKind == null)
                    continue;
                template.Canal2DParameters.Add(new TALBERO.Tmpl.Templates.Parameters.Canal2DParameter(canal.Mnemonics, canal.CanalKind.CanalKind));
            }
        }

        protected override void OnTemplateApplied(object obj, System.EventArgs e)
        {
            // A snapshot is needed because SetCanalKind raises a CanalKind change, and
            // OnCanalViewModelPropertyChanged then removes and reinserts the channel in Canals,
            // which would break a loop over Canals itself.
            System.Collections.Generic.List<DlisLoadableCanal2DViewModel> canals = Canals.ToList();
            foreach (DlisLoadableCanal2DViewModel canal in canals)
            {
                // Channels still on default parameters are left untouched; the others get the kind
                // that the template gives for their mnemonic.
                if (canal.IsParametrsDefault)
                    continue;
                TALBERO.Data.Canal2DKind canal2DKind = SelectedTemplate.GetCanalKind(canal.Mnemonics);
                canal.SetCanalKind(canal2DKind);
            }
        }

        private void OnCanalViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DlisLoadableCanal2DViewModel canalViewModel = sender as DlisLoadableCanal2DViewModel;
            if (e.PropertyName == Base.PropertyExpression.GetName<TALBERO.Data.View.Canal2DKindViewModel>(() => canalViewModel.CanalKind))
            {
                // Removing and reinserting the item at the same index keeps the order but makes
                // the collection raise change events, so bound views redraw that row.
                int index = Canals.IndexOf(canalViewModel);
                Canals.RemoveAt(index);
                Canals.Insert(index, canalViewModel);
            }
        }

        private void OnSelectedCanalsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Re-evaluates whether the command can run whenever the selection changes.
            SetEqualsCanalKindCommand.RaiseCanExecuteChanged();
        }

        public override string Title
        {
            get
            {
                return DLISResources.step + " 3 " + DLISResources.stepFrom + " 3\n" + DLISResources.Canal2DParameters;
            }
        }

        /// <summary>
        /// The search starts at the frame after the current one in the same logical file, then from
        /// frame 0 in each later file, and returns null when none is left. Example: on frame 1 of a
        /// file with two frames, j starts at 2 and finds nothing, so the search moves to frame 0 of
        /// the next file.
        /// </summary>
        protected override TALBERO.Reading.SelectUserDataViewModel Next()
        {
            DLISFile dlisFile = Model as DLISFile;
            int frameIndexStart = frameIndex + 1;
            for (int i = logicalFileIndex; i < dlisFile.DlisReader.LogicalFiles.Count; i++)
            {
                for (int j = frameIndexStart; j < dlisFile.DlisReader.LogicalFiles[i].Frames.Count; j++)
                {
                    if (dlisFile.DlisReader.LogicalFiles[i].Frames[j].ExistLoadable2DCanals())
                        return new DlisCanal2DParametersViewModel(dlisFile, i, j);
                }
                frameIndexStart = 0;
            }
            return null;
        }
    }
}
