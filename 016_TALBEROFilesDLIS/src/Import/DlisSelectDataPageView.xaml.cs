/*
 * Code-behind for a WPF user control that loads its XAML and scrolls a ScrollViewer with the mouse
 * wheel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TALBERO.Files.DLIS.Import
{
	/// <summary>
	/// Логика взаимодействия для DlisSelectDataPageView.xaml
	/// </summary>
	public partial class DlisSelectDataPageView : UserControl
	{
		public DlisSelectDataPageView()
		{
			this.InitializeComponent();
		}

		private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			var scr = (ScrollViewer)sender;
			// A positive Delta means the wheel turned forward, so subtracting it scrolls up.
			scr.ScrollToVerticalOffset(scr.VerticalOffset - e.Delta);
		}
	}
}
