/*
 * Code-behind for a dialog that loads its XAML, then sets the given title and the view model as
 * DataContext.
 */
using System.Windows;
using TALBERO.WPF.ViewModels;

namespace TALBERO.WPF.Views
{
    /// <summary>
    /// SelectObjectListDialog.xaml 的交互逻辑
    /// </summary>
    public partial class SelectObjectListDialog : Dialog
    {
        public SelectObjectListDialog(string title, ViewModel viewModel)
        {
            InitializeComponent();
            this.Title = title;
            DataContext = viewModel;
        }
    }
}
