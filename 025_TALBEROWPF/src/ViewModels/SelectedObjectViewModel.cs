/*
 * Base view model holding a three-state IsSelected flag that starts false. It raises a change
 * notification only when the value actually changes, including changes to or from null.
 */
using System.Windows;

namespace TALBERO.WPF.ViewModels
{
    public abstract class SelectedObjectViewModel : ViewModel, ISelectedObjectViewModel
    {
        bool? isSelected = false;

        protected SelectedObjectViewModel()
        {
        }

        public bool? IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    this.RaisePropertyChanged(() => this.IsSelected);
                }
            }
        }
    }
}
