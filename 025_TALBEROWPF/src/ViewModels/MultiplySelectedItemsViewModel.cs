/*
 * View model for multi-selection lists. MarkItems holds the marked rows, and SelectCommand copies
 * the IsSelected value of the row it is invoked with onto every marked row that is an
 * ISelectedObjectViewModel, so checking one marked row checks them all.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Commands;

namespace TALBERO.WPF.ViewModels
{
   public class MultiplySelectedItemsViewModel : ViewModel
   {
      /// <summary>
      /// This view model holds no subscriptions to release.
      /// </summary>
      protected override void UnsubscribeEvents()
      {
      }

      /// <summary>
      /// Default constructor
      /// </summary>
      public MultiplySelectedItemsViewModel()
      {
         SelectCommand = new DelegateCommand<ISelectedObjectViewModel>(OnSelectCommand);
         MarkItems = new List<object>();
      }

      /// <summary>
      /// Collection of items, that supports multiselect.
      /// </summary>
      public IList<object> MarkItems { get; private set; }
      /// <summary>
      /// Gets command that invokes OnSelectCommand method.
      /// </summary>
      public DelegateCommand<ISelectedObjectViewModel> SelectCommand { get; private set; }

      protected virtual void OnSelectCommand(ISelectedObjectViewModel selectedObjectViewModel)
      {
         // OfType skips marked items of other types, as well as nulls.
         IEnumerable<ISelectedObjectViewModel> markedItems = MarkItems.OfType<ISelectedObjectViewModel>();
         foreach (var item in markedItems)
         {
            item.IsSelected = selectedObjectViewModel.IsSelected;
         }
      }
   }
}
