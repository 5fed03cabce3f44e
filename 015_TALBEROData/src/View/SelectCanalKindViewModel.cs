/*
 * Offers one view model for each class registered under Canal2DKindViewModel in a shared static
 * manager, and tracks which one is chosen. SetCanalKind matches a model kind to its view model by
 * exact runtime type, passes it kind.Clone() and selects it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TALBERO.Base;
using TALBERO.WPF.ViewModels;

namespace TALBERO.Data.View
{
    public class SelectCanalKindViewModel : ViewModel
    {
        /// <summary>
        /// Static, so the hierarchy is registered once and shared by every instance, while each
        /// instance builds its own list.
        /// </summary>
        private static ClassManager canalKindViewModelManager = InitializeCanalKindViewModelManager();

        private static ClassManager InitializeCanalKindViewModelManager()
        {
            ClassManager classFactory = new ClassManager();
            classFactory.RegisterClassHierarchy(typeof(Canal2DKindViewModel), false);
            return classFactory;
        }

        private Canal2DKindViewModel canalKind;

        protected override void UnsubscribeEvents()
        {
        }
        
        public SelectCanalKindViewModel()
        {
            InitCanalKinds();
        }

        private void InitCanalKinds()
        {
            List<Canal2DKindViewModel> canal2dKinds = new List<Canal2DKindViewModel>();
            foreach (Type type in canalKindViewModelManager.Classes)
            {
                canal2dKinds.Add(type.CreateInstance() as Canal2DKindViewModel);
            }               
            // The list is fixed after construction because CanalKinds has a private setter.
            this.CanalKinds = canal2dKinds;
        }

        public IEnumerable<Canal2DKindViewModel> CanalKinds { get; private set; }

        public Canal2DKindViewModel CanalKind 
        {
            get { return this.canalKind; }
            set
            {
                // OnCanalKindChanged runs before the notification, so overrides see the new value
                // first.
                if (this.canalKind != value)
                {                    
                    this.canalKind = value;
                    OnCanalKindChanged();
                    this.RaisePropertyChanged(() => this.CanalKind);
                }
            }
        }

        public void SetCanalKind(Canal2DKind kind)
        {
            if (kind == null)
            {
                this.CanalKind = null;
                return;
            } 
                // Matches on exact runtime type, so a subclass of a listed kind doesn't match.
                // First throws InvalidOperationException if nothing matches.
                Canal2DKindViewModel kindViewModel = CanalKinds.First((canalKind) => canalKind.CanalKind.GetType() == kind.GetType());
                // Clearing first makes the final assignment a change. If kindViewModel is already
                // selected, without this step the setter would see equal values and skip both the
                // hook and the notification.
                this.CanalKind = null;
                kindViewModel.CanalKind = kind.Clone();
                this.CanalKind = kindViewModel;
        }

        protected virtual void OnCanalKindChanged()
        { }
    }
}
