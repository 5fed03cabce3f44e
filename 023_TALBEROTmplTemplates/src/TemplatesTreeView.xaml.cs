/*
 * Code-behind that only loads the tree view's XAML.
 */
namespace TALBERO.Tmpl.Templates
{
	public partial class TemplatesTreeView: System.Windows.Controls.UserControl
	{
		public TemplatesTreeView()
		{
			this.InitializeComponent();
		}
	}
}
