/*
 * Column-header control whose DataContext is a TableColumn. When its text block loads, the block
 * shows that column's header text.
 */
using System.Windows.Controls;
using System.Windows;

namespace TALBERO.Reading.ParametersLoad
{
	public partial class DataGridCellComboColumnKind : UserControl
	{
		public DataGridCellComboColumnKind()
		{
			InitializeComponent();
		}

		private void header_Loaded(object sender, RoutedEventArgs e)
		{
			((TextBlock)sender).Text =
				((TableColumn)DataContext).Header;
		}
	}
}
