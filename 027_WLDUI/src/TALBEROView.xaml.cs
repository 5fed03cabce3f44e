/*
 * A WPF control that plots channels passed in by code or dropped onto its plotter. A Curve is
 * wrapped in a 1D item view model and a Channel2D in a 2D one, and that model builds its views on
 * the plotter. After each insert the plot is refit to the view, unless more than one distinct line
 * graph is present. The plotter's own context menu is replaced by a single item that fits the
 * view.
 */
using System;
using System.Collections.Generic;


using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;


using TALBERO.Base;
using TALBERO.Data;


using HelixToolkit.Wpf;

using Mathematics.LA;

using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Common;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.Charts.Navigation;
using Microsoft.Research.DynamicDataDisplay.Charts.Axes;

namespace WLDUI
{
	/// <summary>
	/// Interaction logic for TALBEROView.xaml
	/// </summary>
	public partial class TALBEROView : UserControl
	{
		#region Constructors

		public TALBEROView()
		{
			InitializeComponent();
			// The plotter's default menu is taken out so that only the menu built below appears.
			plotter.Children.Remove(plotter.DefaultContextMenu);
			ContextMenu menu = new ContextMenu();
			MenuItem item = new MenuItem();
			item.Header = "Fit to view";
			item.Click += new RoutedEventHandler(MenuItem_Click);
			menu.Items.Add(item);
			this.ContextMenu = menu;

			this.CreateSpecial();
		}

		#endregion Constructors

		#region Public operations

		public void DrawChannel(Channel channel)
		{
			this.InsertChannelInPosition(channel, new Point(0, 0));
		}

		#endregion Public operations

		#region Private methods

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{

		}

		/// <summary>
		/// A copy is allowed only when the dragged data carries a Channel; marking the event
		/// handled keeps other handlers from changing the effect.
		/// </summary>
		private void plotter_DragOver(object sender, DragEventArgs e)
		{
			// Check data
			if (e.Data.GetDataPresent(typeof(TALBERO.Data.Channel)))
			{
				e.Effects = DragDropEffects.Copy;
			}
			else
			{
				e.Effects = DragDropEffects.None;
			}
			e.Handled = true;
		}

		private void plotter_Drop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(TALBERO.Data.Channel)))
			{
				Point point = e.GetPosition(this);
				Channel channel = e.Data.GetData(typeof(TALBERO.Data.Channel)) as Channel;
				this.InsertChannelInPosition(channel, point);
			}
		}

		/// <summary>
		/// If both casts succeed, the 2D model wins because it is assigned last; a channel of any
		/// other type adds nothing and causes no refit.
		/// </summary>
		private void InsertChannelInPosition(Channel channel, Point position)
		{
			ItemViewModel mod = null;
			Curve curve = channel as Curve;
			if (curve != null)
			{
				mod = new Item1DViewModel(curve);
			}
			Channel2D curveSet = channel as Channel2D;
			if (curveSet != null)
			{
				mod = new Item2DViewModel(curveSet);
			}
			if (mod != null)
			{
				// Approximate content-bound comparison is turned off for the viewport and for each
				// view the model has just created.
				this.plotter.Viewport.UseApproximateContentBoundsComparison = false;
				mod.RecreateView(plotter);
				foreach (PlotterElement element in mod.Views)
				{
					Viewport2D.SetUsesApproximateContentBoundsComparison(element, false);
				}
				this.UpdateViewScale();
			}
		}

		/// <summary>
		/// Counts line graphs, skipping one whose full description equals that of the previously
		/// counted line. For example, descriptions A, A, B count 2, so the existing zoom is kept,
		/// while A, A count 1 and the plot is refit. With no children the plot is also refit.
		/// </summary>
		private void UpdateViewScale()
		{
			if (this.plotter.Children != null && this.plotter.Children.Count > 0)
			{
				int count = 0;
				int childCount = this.plotter.Children.Count;
				string str = String.Empty;
				for (int i = 0; i < childCount; i++)
				{
					LineGraph line = this.plotter.Children[i] as LineGraph;
					if (line != null)
					{
						if (!String.IsNullOrEmpty(str))
						{
							string st = line.Description.Full.ToString();
							if (st == str)
							{
								continue;
							}	
						}
						count++;
						str = line.Description.Full.ToString();
					}
				}

				if (count > 1)
				{
					return;
				}
			}
			
			plotter.FitToView();
		}

		/// <summary>
		/// Handler for the single "Fit to view" context menu item.
		/// </summary>
		private void MenuItem_Click(object sender, RoutedEventArgs e)
		{
			plotter.FitToView();
		}
		#endregion Private methods
	}
}
