/*
 * Wraps a WellLog for display. The constructors build one CanalViewModel for each chosen channel,
 * once, and subscribe to the log. The log's Name change and depth canal change come back out as
 * notifications for Name and DepthIntervalText. Selection can be applied to the view model and all
 * of its channel view models at once, and the subscriptions are dropped in UnsubscribeEvents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TALBERO.WPF.ViewModels;
using System.Linq.Expressions;
using TALBERO.Base;

namespace TALBERO.Data.View
{
    public class ObservationViewModel : SelectedObjectViewModel
    {
        private readonly ObservableCollection<CanalViewModel> canalSet = new ObservableCollection<CanalViewModel>();
        private WellLog observation;
        private string additionalHeaderText;
        
        #region Constructors

        /// <summary>
        /// Detaches both handlers the constructors attached, so the log's events no longer
        /// reference this view model.
        /// </summary>
        protected override void UnsubscribeEvents()
        {
            if (this.observation != null)
            {
                this.observation.PropertyChanged -= OnObservationPropertyChanged;
                observation.DepthCanalChanged -= OnDataDepthCanalChanged;
            }
        }
        
        /// <summary>
        /// Without a selector, every channel is shown.
        /// </summary>
        public ObservationViewModel(WellLog observation)
            : this(observation, ObservationViewModelShowItem.All)
        {
        }

        /// <summary>
        /// Initializes a new instance of ObservationViewModel class.
        /// </summary>
        /// <param name="observation">A observation data instance.</param>
        /// <param name="predicate">A canal selector.</param>
        public ObservationViewModel(WellLog observation, Func<Channel, bool> predicate)
        {
            this.observation = observation;            
            this.observation.PropertyChanged += OnObservationPropertyChanged;
            observation.DepthCanalChanged += OnDataDepthCanalChanged;                      
            // This local shadows the field, so channels are added through the CanalSet property.
            // Where is deferred, and the predicate runs once per channel inside the loop. Channels
            // the log gains later are not added, because nothing here listens for that.
            var canalSet = observation.CanalSet.Where(predicate);
            if (canalSet != null)
            foreach (var canal in canalSet)
            {                
                this.CanalSet.Add(new CanalViewModel(canal));
            }
        }

        /// <summary>
        /// Initializes a new instance of ObservationViewModel class.
        /// </summary>
        /// <param name="observation">A observation data instance.</param>
        public ObservationViewModel(WellLog observation, ObservationViewModelShowItem showItem)
        {
            this.observation = observation;            
            this.observation.PropertyChanged += OnObservationPropertyChanged;
            observation.DepthCanalChanged += OnDataDepthCanalChanged;
            // Stays null when no case matches. For example, Observations has no case, so the loop
            // is skipped and CanalSet stays empty.
            IEnumerable<Channel> canalSet = null;
            switch (showItem)
            {
                case ObservationViewModelShowItem.All:
                    canalSet = observation.CanalSet;
                    break;
                case ObservationViewModelShowItem.Curves:
                    canalSet = observation.GetCurveSet();
                    break;
                case ObservationViewModelShowItem.Canal2D:
                    canalSet = observation.GetCanal2DSet();
                    break;
            }
            if (canalSet != null)
            foreach (Channel canal in canalSet)
            {
                this.CanalSet.Add(new CanalViewModel(canal));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a collection of canals.
        /// </summary>
        public ObservableCollection<CanalViewModel> CanalSet
        {
            get { return canalSet; }
        }

        /// <summary>
        /// Gets an observation viewmodel data.
        /// </summary>
        public WellLog Data
        {
            get { return observation; }
        }

         /// <summary>
        /// Gets a observation name.
        /// </summary>
        public string Name
        {
            get { return observation.Name; }
        }

        /// <summary>
        /// Gets depth interval string.
        /// </summary>
        public string DepthIntervalText
        {
            // Adds a leading space and parentheses, so the text can be appended directly after the
            // name in a header.
            get { return " (" + observation.DepthInterval.ToString() + ")"; }
        }

        /// <summary>
        /// Gets and sets an additional header text.
        /// </summary>
        public string AdditionalHeaderText
        {
            get { return additionalHeaderText; }
            set
            {
                // Notifies only on a real change; strings compare by value.
                if (additionalHeaderText != value)
                {
                    additionalHeaderText = value;
                    this.RaisePropertyChanged(() => this.AdditionalHeaderText);
                }
            }
        }
        #endregion

        public override string ToString()
        {
            return Name;
        }

        #region Methods

        /// <summary>
        /// Gets only selected canal view models.
        /// </summary>
        public IEnumerable<CanalViewModel> GetSelectedCanals()
        {
            // IsSelected is nullable, and null counts as selected just like true, so only channels
            // set to false are left out.
            return this.CanalSet.Where((canalViewModel) => canalViewModel.IsSelected == true || canalViewModel.IsSelected == null);
        }

        /// <summary>
        /// Select all observations.
        /// </summary>
        public void SelectAll()
        {
            // Sets this view model's flag first, then each channel's.
            this.IsSelected = true;
            foreach (var canal in CanalSet)
            {
                canal.IsSelected = true;
            }
        }

        /// <summary>
        /// Unselect all observations.
        /// </summary>
        public void UnselectAll()
        {
            this.IsSelected = false;
            foreach (var canal in CanalSet)
            {
                canal.IsSelected = false;
            }
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Observation property changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnObservationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Compares against the name taken from the Name expression, so only a Name change is
            // forwarded and other property changes are ignored.
            if (e.PropertyName == PropertyExpression.GetName(() => observation.Name))
            {
                this.RaisePropertyChanged(() => this.Name);
            }
        }

        /// <summary>
        /// Occurs if data changed depth canal.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDataDepthCanalChanged(object sender, EventArgs e)
        {
            // DepthIntervalText is computed from observation.DepthInterval, so it is announced
            // whenever the depth canal changes.
            this.RaisePropertyChanged(() => DepthIntervalText);
        }
        #endregion
    }
}
