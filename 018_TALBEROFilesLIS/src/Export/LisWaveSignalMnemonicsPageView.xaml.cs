using System.Windows.Controls;

namespace TALBERO.Files.LIS.Export
{
	public partial class LisWaveSignalMnemonicsPageView : UserControl
	{
		/// <summary>
		/// Page with no content of its own.
		/// </summary>
		public LisWaveSignalMnemonicsPageView()
		{
			InitializeComponent();
		}
	}
}
