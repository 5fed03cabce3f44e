using System.Windows.Controls;

namespace TALBERO.Files.LIS.Export
{
	public partial class LisWaveSignalMnemonicsPageView : UserControl
	{
		/// <summary>
		/// The wave channels' sample and delay mnemonics, one row each.
		/// </summary>
		public LisWaveSignalMnemonicsPageView()
		{
			InitializeComponent();
		}
	}
}
