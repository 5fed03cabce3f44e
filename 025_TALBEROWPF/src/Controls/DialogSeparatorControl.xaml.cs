using System.Windows.Controls;

namespace TALBERO.WPF.Controls
{
	/// <summary>
	/// Interaction logic for DialogSeparatorControl.xaml
	/// </summary>
    public partial class DialogSeparatorControl : UserControl
    {
	    /// <summary>
	    /// Builds the control from its markup, which declares no content.
	    /// </summary>
	    public DialogSeparatorControl()
	    {
		    this.InitializeComponent();
	    }
    }
}
