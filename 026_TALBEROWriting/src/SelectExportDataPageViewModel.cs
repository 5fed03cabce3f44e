/*
 * Wizard page model where the user picks the well-log observations and channels to export, plus
 * the depth range and step. It listens to the observation collection's SelectChanged event. On
 * each selection change it recomputes the depth interval when ByData is set, and re-checks the
 * step and whether a data-driven step is allowed. When separate intervals are on, it also brings
 * the per-observation interval list in line with the selection. TransferData copies the choices
 * into the ExportProcess, Initialize pulls the step back from the process, and UnsubscribeEvents
 * detaches the handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TALBERO.Base;
using TALBERO.Base.Algorithms;
using TALBERO.Data;
using TALBERO.Data.Validation;
using TALBERO.Data.View;
using TALBERO.WPF.Validators;

namespace TALBERO.Writing {
    public class SelectExportDataPageViewModel : ExportPageViewModel {        
        private bool useSeparateIntervals;
        private bool stepByData;
        private Depth step;
        
        protected override void UnsubscribeEvents() {
            if (ObservationCollectionViewModel != null) {
                ObservationCollectionViewModel.SelectChanged -= OnSelectChanged;
            }
        }

        /// <summary>
        /// Items are kept across selection changes and only added or removed, so intervals attached
        /// to observations that stay selected survive.
        /// </summary>
        private readonly ObservableCollection<ObservationNameAndInterval>
                        observationNameAndIntervalList = new ObservableCollection<ObservationNameAndInterval>();
        public IEnumerable<ObservationNameAndInterval> ObservationNameAndIntervalList {
            get { return observationNameAndIntervalList; }
        }

        public bool UseSeparateIntervals {
            get { return useSeparateIntervals; }
            // The setter raises the change even when the value is unchanged. Turning it on syncs
            // the list with the selection; turning it off leaves the list as it is.
            set {
                useSeparateIntervals = value;
                if (useSeparateIntervals)
                    UpdateObservationsList();
                RaisePropertyChanged(() => UseSeparateIntervals);
            }
        }

        public ObservationCollectionViewModel ObservationCollectionViewModel { get; private set; }

        private bool byData = true;
        private DepthInterval depthInterval = DepthInterval.Empty;
        /// <summary>
        /// Validation rejects an empty interval.
        /// </summary>
        [NotEmptyDepthInterval]
        public DepthInterval DepthInterval {
            get { return depthInterval; }
            set {
                if (depthInterval != value) {
                    depthInterval = value;
                    RaisePropertyChanged(() => DepthInterval);
                }
            }
        }

        /// <summary>
        /// Validation requires the step to be greater than zero.
        /// </summary>
        [GreaterThan(0, ErrorMessageResourceType = typeof(ExportDataResource),
            ErrorMessageResourceName = "DepthStepMustBeMoreZero")]
        public Depth Step {
            get { return step; }
            set {
                if (step!=value) {
                    step = value;
                    RaisePropertyChanged(() => Step);
                }
            }
        }

        public bool CanStepByData {
            // A step taken from the data is offered only when the process supports a variable step
            // and every selected channel shares the same depth set.
            get { return Process.CanVariableStep && IsTheSameDepths; }
        }

        private bool isTheSameDepth = true;
        internal bool IsTheSameDepths {
            get { return isTheSameDepth; }
            set {
                // The notification is for CanStepByData because that property is derived from this
                // flag.
                if (isTheSameDepth != value) {
                    isTheSameDepth = value;
                    RaisePropertyChanged(() => CanStepByData);
                }
            }
        }
        public bool StepByData {
            get { return stepByData; }
            set {
                if (stepByData != value) {
                    stepByData = value;
                    RaisePropertyChanged(() => StepByData);
                    // Switching on copies the step of the first selected channel; switching off
                    // keeps the current Step.
                    if (value)
                        Step = GetStepFromCanal();
                }
            }
        }

        public bool ByData {
            get { return byData; }
            set {
                if (byData != value) {
                    byData = value;
                    RaisePropertyChanged(() => ByData);
                    // Switching on recomputes the interval from the selection; switching off keeps
                    // the current interval as it is.
                    if (byData)
                        UpdateDepthInterval();
                }
            }
        }

        public SelectExportDataPageViewModel(ExportProcess process)
            : base(process) {
            // The handler is attached before the properties below are set.
            ObservationCollectionViewModel = new ObservationCollectionViewModel(GlobalData.Instance.WellLogs,
                                                                                process.Predicate)
                                                 {
                                                     ShowObservationDepthInterval = true
                                                 };

            ObservationCollectionViewModel.SelectChanged += OnSelectChanged;
            // The starting interval covers all channels of all observations, not just selected
            // ones.
            DepthInterval = InitDepthInterval();
            // byData already starts true, so this assignment raises nothing and does not call
            // UpdateDepthInterval.
            ByData = true;
            // Step must be set before StepByData, because GetStepFromCanal falls back to the
            // current Step when no channel is selected.
            Step=new Depth(0.1);
            // isTheSameDepth starts true, so this is just Process.CanVariableStep at construction.
            StepByData = CanStepByData;
        }

        private void OnSelectChanged(object sender, EventArgs e) {
            // The interval is updated before the step, and the observation list last.
            if (ByData)
                UpdateDepthInterval();
            UpdateStep();
            if (UseSeparateIntervals)
                UpdateObservationsList();
        }

        private void UpdateObservationsList() {
            var selectedObservationList = ObservationCollectionViewModel.GetSelectedObservations();

            // Walking backwards lets RemoveAt run without shifting entries not yet visited.
            for (int i = observationNameAndIntervalList.Count - 1; i >= 0; i--) {
                if (selectedObservationList.FirstOrDefault(item => item.Data == observationNameAndIntervalList[i].Observation) == null)
                    observationNameAndIntervalList.RemoveAt(i);
            }

            foreach (var observationViewModel in selectedObservationList) {
                // Only observations not already in the list are added, so no duplicates appear and
                // new ones go at the end.
                if (observationNameAndIntervalList.FirstOrDefault(
                    item => item.Observation == observationViewModel.Data) == null)
                    observationNameAndIntervalList.Add(new ObservationNameAndInterval(observationViewModel.Data));
            }
        }

        private void UpdateStep() {
            // When the process cannot vary its step, the selection never changes IsTheSameDepths
            // or the step.
            if (Process.CanVariableStep) {
                IsTheSameDepths = IsSelectedCanalsHasSameDepths();
                // Selecting channels with differing depth sets forces StepByData off; Step keeps
                // its last value.
                if (!CanStepByData)
                    StepByData = false;
                if (StepByData)
                    Step = GetStepFromCanal();
            }
        }

        private Depth GetStepFromCanal() {
            var canalList = GetSelectedCanals();
            // With no channel selected the current Step is returned, so the value is left
            // unchanged.
            return canalList.Count > 0 ? canalList.First().DepthSet.Step : Step;
        }

        private bool IsSelectedCanalsHasSameDepths() {
            IList<Channel> canalList = GetSelectedCanals();
            // Zero or one selected channel counts as having the same depths.
            if (canalList.Count < 2)
                return true;
            var depths = canalList.First().DepthSet;
            for (int index = 1; index < canalList.Count; index++) {
                // Each channel is compared only to the first one's depth set.
                if (!depths.SequenceContentEqual(canalList[index].DepthSet))
                    return false;
            }
            return true;
        }

        private DepthInterval InitDepthInterval() {
            DepthInterval depths=DepthInterval.Empty;
            foreach (var observationViewModel in ObservationCollectionViewModel.ObservationSet) {
                foreach (var canalViewModel in observationViewModel.CanalSet) {
                    // Intervals are folded with DepthInterval.Conv starting from
                    // DepthInterval.Empty.
                    depths = DepthInterval.Conv(depths, canalViewModel.Data.DepthInterval);
                }
            }
            return depths;
        }

        private void UpdateDepthInterval() {
            var canals = GetSelectedCanals();
            // With nothing selected the interval falls back to the one over every channel.
            if (canals.Count == 0) {
                DepthInterval = InitDepthInterval();
                return;
            }
            DepthInterval interval = DepthInterval.Empty;
            foreach (var canal in canals) {
                interval = DepthInterval.Conv(interval, canal.DepthInterval);
            }
            DepthInterval = interval;
        }

        private IList<Channel> GetSelectedCanals() {
            var canalViewModels = ObservationCollectionViewModel.GetSelectedCanalViewModels();
            return canalViewModels.Select(canalViewModel => canalViewModel.Data).ToList();
        }

        protected override string OnGetError() {
            // A missing selection is reported first; otherwise the base page's error check
            // decides.
            return !ObservationCollectionViewModel.IsDataSelected ? ExportDataResource.CanalsNotSelected : base.OnGetError();
        }

        protected internal override void TransferData() {
            Process.SetCanals(GetSelectedCanals());
            Process.Step = Step;
            Process.StepByData = StepByData;
            Process.DepthInterval = DepthInterval;
            Process.UseSeparateIntervals = UseSeparateIntervals;
            // Observations are appended to the process's existing ExportedObservations collection
            // rather than replacing it.
            var observationList = ObservationCollectionViewModel.GetSelectedObservations().ToList();
            foreach (var observationViewModel in observationList) {
                Process.ExportedObservations.Add(observationViewModel.Data);
            }
            // The process receives this page's live collection itself, not a copy.
            Process.ObservationNameAndIntervalList = ObservationNameAndIntervalList;
        }

        protected internal override void Initialize() {
            // Initialize overwrites Step with the process's value but leaves StepByData and the
            // interval as they are.
            Step = Process.Step;
        }
    }
}
