/*
 * Wraps a set of well logs as ObservationViewModel entries and keeps a tree-style selection over
 * logs and their channels. Selection comes in through the overridden OnSelectCommand or the
 * select-all and unselect-all commands. In list mode the base class handles the click; in tree
 * mode a click on a log cascades to its channels, and a click on a channel is copied to the other
 * marked channels and then rolled up into each log's tri-state IsSelected. Every path then
 * recomputes IsDataSelected and raises SelectChanged.
 */
namespace TALBERO.Data.View
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Microsoft.Practices.Prism.Commands;
    using TALBERO.WPF.ViewModels;

    public class ObservationCollectionViewModel : MultiplySelectedItemsViewModel
    {
        #region fields

        private EventHandler selectChanged;
        #endregion

        #region constructors

        protected override void UnsubscribeEvents()
        {
        }


        public ObservationCollectionViewModel()
        {
            this.ObservationSet = new ObservableCollection<ObservationViewModel>();
            this.SelectAllCommand = new DelegateCommand(this.OnSelectAllCommand);
            this.UnselectAllCommand = new DelegateCommand(this.OnUnselectAllCommand);
        }
        /// <summary>
        /// Delegates to the show-item constructor with ObservationViewModelShowItem.All.
        /// </summary>
        public ObservationCollectionViewModel(IEnumerable<WellLog> observationSet) : this(observationSet, ObservationViewModelShowItem.All)
        {
            
        }

        /// <summary>
        /// Logs with no channel matching the predicate are dropped before any view model is built;
        /// the predicate is also handed to each ObservationViewModel.
        /// </summary>
        public ObservationCollectionViewModel(IEnumerable<WellLog> observationSet, Func<Channel, bool> predicate)
            : this()
        {
            List<WellLog> logs = observationSet.Where((WellLog observation) => observation.CanalSet.Any(predicate)).ToList();
            foreach (WellLog observation in logs)
            {
                this.ObservationSet.Add(new ObservationViewModel(observation, predicate));
            }
        }

        /// <summary>
        /// A log is kept when showItem is the enum default or Observations, or when its view model
        /// ends up with at least one channel. In any other mode, logs whose model has no channels
        /// are skipped.
        /// </summary>
        public ObservationCollectionViewModel(IEnumerable<WellLog> observationSet, ObservationViewModelShowItem showItem)
            :
                this()
        {
            foreach (WellLog observation in observationSet)
            {
                ObservationViewModel model = new ObservationViewModel(observation, showItem);
                if (showItem == default(ObservationViewModelShowItem) || showItem == ObservationViewModelShowItem.Observations ||
                    model.CanalSet.Count > 0)
                {
                    this.ObservationSet.Add(model);
                }
            }
        }
        #endregion

        #region properties

        public IList<ObservationViewModel> ObservationSet { get; private set; }

        private bool checkedAsList;
        /// <summary>
        /// Chooses between the base list selection and the tree cascade in OnSelectCommand.
        /// </summary>
        public bool CheckedAsList
        {
            get { return this.checkedAsList; }
            set
            {
                if (value != this.checkedAsList)
                {
                    this.checkedAsList = value;
                    RaisePropertyChanged(() => this.CheckedAsList);
                }
            }
        }

        private bool isDataSelected;
        /// <summary>
        /// True when any log is fully selected or has at least one selected channel; set only by
        /// the commands and by the selection logic.
        /// </summary>
        public bool IsDataSelected
        {
            get { return this.isDataSelected; }
            private set
            {
                if (value != this.isDataSelected)
                {
                    this.isDataSelected = value;
                    RaisePropertyChanged(() => this.IsDataSelected);
                }
            }
        }
        private bool showObservationDepthInterval;
        public bool ShowObservationDepthInterval
        {
            get { return this.showObservationDepthInterval; }
            set
            {
                if (this.showObservationDepthInterval != value)
                {
                    this.showObservationDepthInterval = value;
                    RaisePropertyChanged(() => this.ShowObservationDepthInterval);
                }
            }
        }

        private bool showCanalDepthInterval;
        public bool ShowCanalDepthInterval
        {
            get { return this.showCanalDepthInterval; }
            set
            {
                if (this.showCanalDepthInterval != value)
                {
                    this.showCanalDepthInterval = value;
                    RaisePropertyChanged(() => this.ShowCanalDepthInterval);
                }
            }
        }

        public DelegateCommand SelectAllCommand { get; private set; }
        public DelegateCommand UnselectAllCommand { get; private set; }

        #endregion

        #region commands

        /// <summary>
        /// Selects every log's contents, then sets IsDataSelected directly instead of rescanning.
        /// </summary>
        void OnSelectAllCommand()
        {
            foreach (ObservationViewModel model in this.ObservationSet)
            {
                model.SelectAll();
            }
            IsDataSelected = true;
            this.RaiseSelectChanged();
        }

        void OnUnselectAllCommand()
        {
            foreach (ObservationViewModel model in this.ObservationSet)
            {
                model.UnselectAll();
            }
            IsDataSelected = false;
            this.RaiseSelectChanged();
        }
        #endregion

        #region overridden

        /// <summary>
        /// A clicked item that ends up selected proves data is selected. Anything else needs a full
        /// rescan, because other logs or channels may still be selected.
        /// </summary>
        protected override void OnSelectCommand(ISelectedObjectViewModel selectedObjectViewModel)
        {
            if (this.CheckedAsList)
                base.OnSelectCommand(selectedObjectViewModel);
            else
                this.SelectAsTree(selectedObjectViewModel);
            
            if (selectedObjectViewModel.IsSelected == true)
                this.IsDataSelected = true;
            else
                this.UpdateIsDataSelected();

            RaiseSelectChanged();
        }
        #endregion

        #region events

        public event EventHandler SelectChanged
        {
            add { this.selectChanged += value; }
            remove { this.selectChanged -= value; }
        }
        #endregion

        #region public methods

        /// <summary>
        /// A log counts when IsSelected is true or null, so partly selected logs are included. The
        /// Where is deferred and reads selection at enumeration time.
        /// </summary>
        public IEnumerable<ObservationViewModel> GetSelectedObservations()
        {
            return this.ObservationSet.Where(observationModel =>
                  {
                      bool? selected = observationModel.IsSelected;
                      return selected == true || selected == null;
                  });
        }

        /// <summary>
        /// Builds a list at call time by gathering the selected channels of every log in collection
        /// order.
        /// </summary>
        public IEnumerable<CanalViewModel> GetSelectedCanalViewModels()
        {
            List<CanalViewModel> canalViewModels = new List<CanalViewModel>();
            foreach (ObservationViewModel observationViewModel in this.ObservationSet)
            {
                canalViewModels.AddRange(observationViewModel.GetSelectedCanals());
            }
            return canalViewModels;
        }

        
        #endregion

        #region protected methods

        protected virtual void OnSelectChanged()
        {
        }

        #endregion

        #region private methods

        /// <summary>
        /// The virtual hook runs before the event, so subclasses react before outside subscribers.
        /// </summary>
        private void RaiseSelectChanged()
        {
            this.OnSelectChanged();
            if (this.selectChanged != null)
                this.selectChanged(this, new EventArgs());
        }


        #region select changes

        /// <summary>
        /// Stops at the first log that is fully selected or has any selected channel;
        /// IsDataSelected becomes false only after all logs fail both checks.
        /// </summary>
        void UpdateIsDataSelected()
        {
            bool isSelected;
            foreach (ObservationViewModel model in this.ObservationSet)
            {
                isSelected = model.IsSelected == true;
                if (isSelected)
                {
                    this.IsDataSelected = true;
                    return;
                }

                if (model.GetSelectedCanals().Count() > 0)
                {
                    this.IsDataSelected = true;
                    return;
                }
            }
            this.IsDataSelected = false;
        }

        void SelectAsTree(ISelectedObjectViewModel selectedObjectViewModel)
        {
            CanalViewModel canalViewModel = selectedObjectViewModel as CanalViewModel;
            if (canalViewModel != null)
            {
                this.SelectCanals(canalViewModel);
                return;
            }

            ObservationViewModel observationViewModel = selectedObjectViewModel as ObservationViewModel;
            if (observationViewModel != null)
            {
                this.SelectObservations(observationViewModel);
            }
        }

        /// <summary>
        /// Each marked log takes the same select or unselect as the clicked one, and the clicked
        /// log is handled last.
        /// </summary>
        void SelectObservations(ObservationViewModel selectedObservationViewModel)
        {
            IEnumerable<ObservationViewModel> markItems = this.MarkItems.OfType<ObservationViewModel>();
            foreach (ObservationViewModel observationViewModel in markItems)
            {
                if (selectedObservationViewModel.IsSelected == true)
                    observationViewModel.SelectAll();
                else
                    observationViewModel.UnselectAll();
            }

            if (selectedObservationViewModel.IsSelected == true)
                selectedObservationViewModel.SelectAll();
            else
                selectedObservationViewModel.UnselectAll();
        }

        /// <summary>
        /// Copies the clicked channel's state to every CanalViewModel among MarkItems, then
        /// recomputes the parent logs, because those channels may belong to different logs.
        /// </summary>
        void SelectCanals(CanalViewModel selectedCanalViewModel)
        {
            IEnumerable<CanalViewModel> markItems = this.MarkItems.OfType<CanalViewModel>();
            foreach (CanalViewModel canalViewModel in markItems)
            {
                canalViewModel.IsSelected = selectedCanalViewModel.IsSelected;
            }
            UpdateObservationItems();
        }


        /// <summary>
        /// Sets each log's tri-state from its channels. No selected channels gives false, all
        /// selected gives true, and anything between gives null. For example, 1 of 3 selected gives
        /// null. A log with no channels gets false.
        /// </summary>
        void UpdateObservationItems()
        {
            int selectedCount;
            foreach (ObservationViewModel model in this.ObservationSet)
            {
                selectedCount = model.GetSelectedCanals().Count();
                if (selectedCount == 0)
                    model.IsSelected = false;
                else
                    if (selectedCount == model.CanalSet.Count)
                        model.IsSelected = true;
                    else
                        model.IsSelected = null;
            }
        }
        #endregion // select changes

        #endregion
    }
}
