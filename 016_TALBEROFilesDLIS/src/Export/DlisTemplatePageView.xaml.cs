/*
 * Code-behind for a WPF control. The constructor builds the XAML-defined UI, and when the
 * parameter table finishes loading, the view model's observations-visibility setting is copied
 * onto the table's third column.
 */
using System.Diagnostics.CodeAnalysis;

using System.Windows;
using System.Windows.Controls;

using TALBERO.Data;
using TALBERO.Reading;
using TALBERO.Tmpl.Templates;
using TALBERO.Files.DLIS.Core ;

using TALBERO.Reading.ParametersLoad ;
using TALBERO.Base;
using TALBERO.WPF;

namespace TALBERO.Files.DLIS.Export {
  #region

  /// <summary>
  /// Interaction logic for DlisTemplatePageView.xaml
  /// </summary>
  public partial class DlisTemplatePageView : UserControl{
    public DlisTemplatePageView(){
      InitializeComponent();
    }

    private void SelectedParametersView_Loaded(object sender, RoutedEventArgs e) {
      DlisTemplatePageViewModel dataContext = this.DataContext as DlisTemplatePageViewModel ;
      DataGrid tableControl = sender as DataGrid ;

      // Requires the DataContext to be a DlisTemplatePageViewModel and the grid to have at least
      // three columns.
      tableControl.Columns[2].Visibility = dataContext.ObservationsVisibility ;
    }

  }

  #endregion

}
