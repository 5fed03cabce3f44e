using System.Windows.Controls;

namespace TALBERO.Reading
{
	/// <summary>
	/// Interaction logic for DefineEncodingPageView.xaml
	/// </summary>
	public partial class DefineEncodingPageView : UserControl
	{
		public DefineEncodingPageView()
		{
			// Loads the control's markup.
			this.InitializeComponent();
		}
	}
}
