namespace WLDUI
{
	public partial class TALBEROView
	{
		/// <summary>
		/// Attaches the depth navigation to the plotter: the wheel and a plain drag move along the
		/// depth (vertical) axis, Alt with them zooms or pans the value (horizontal) axis too.
		/// </summary>
		private void CreateSpecial()
		{
			this.plotter.Children.Add(new DepthNavigation());
		}
	}
}
