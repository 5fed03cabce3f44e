/*
 * Hosts the 3D viewport that shows borehole channels, element results and device assemblies.
 * Dropped or placed results and channels get a visual model from ModelFactory; AddResultModel
 * records it in ChannelViewModels, binds its geometry into a new visual under Models3D, attaches a
 * line overlay and adds a palette to panelPaletts. Clicks and palette selections map a hit Model3D
 * back to its view model, draw the selectedbb box and raise SelectedChanged. The borehole view
 * model is shared by every channel model and by the depth converter, and Shift+wheel scrolls its
 * top depth.
 */
namespace WLDUI
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Media.Media3D;
	using System.Windows.Data;
	using System.Windows.Input;
	using System.Collections.ObjectModel;
	using System.Windows.Controls;
	using HelixToolkit.Wpf;

	using FEM.Core;
	using TALBERO.Data;
	using TALBERO.WPF;
	using Vector = System.Windows.Vector;
	using Channel = TALBERO.Data.Channel;
	using MessageBox = System.Windows.MessageBox;
	using MessageBoxButton = System.Windows.MessageBoxButton;

	/// <summary>
	/// Interaction logic for TALBEROView3D.xaml
	/// </summary>
	public partial class TALBEROView3D
	{
		#region fields
		/// <summary>
		/// Created before InitializeComponent; every channel model is built against it, and
		/// PlaceChannel3DModel and the mouse wheel move its TopDepth.
		/// </summary>
		protected BoreholeViewModel boreholeViewModel;
		/// <summary>
		/// Holds both element-result and channel visual models; FindViewModel searches this list to
		/// resolve hits, so a model must be added here before its geometry can be selected.
		/// </summary>
		protected ObservableCollection<ResultVisualModel> channelViewModels;
        protected ObservableCollection<ElementAssemblyVisualModel> deviceViewModels;

		/// <summary>
		/// Line overlays whose view model has LineVisible false, kept so they can be reinserted
		/// when LineVisible turns true again.
		/// </summary>
		protected List<Visual3D> unvisibles;
		protected Dictionary<ResultVisualModel, Visual3D> resultLines;
		#endregion

		#region event ChannelViewDisposed
		/// <summary>
		/// Occurs when [on selected changed]. 
		/// Event for notification of parent on Selcted object changed;
		/// </summary>
		public event SelectedObjectChanged SelectedChanged;

		/// <summary>
		/// Raised by DeleteChannelModel with the removed view model as sender.
		/// </summary>
		public event EventHandler ChannelViewDisposed;
		#endregion
		#region properties
		public BoreholeViewModel BoreholeViewModel
		{
			get { return boreholeViewModel; }
		}

		public ObservableCollection<ResultVisualModel> ChannelViewModels
		{
			get
			{
				// Created on first access, so code that goes through the property never sees null.
				if (channelViewModels == null)
				{
					channelViewModels = new ObservableCollection<ResultVisualModel>();
				}
				return channelViewModels;
			}
		}

        public ObservableCollection<ElementAssemblyVisualModel> DeviceViewModels
        {
            get
            {
                if (deviceViewModels == null)
                {
                    deviceViewModels = new ObservableCollection<ElementAssemblyVisualModel>();
                }
                return deviceViewModels;
            }
        }
		#endregion
		#region internal models functions
		/// <summary>
		/// Searches one level down: if a direct ModelVisual3D child of a top-level visual in
		/// Models3D holds the geometry, the parent's Content is returned, so a hit on a child
		/// visual resolves to the geometry of the model it belongs to.
		/// </summary>
		protected Model3D FindConnected(Model3D geometry)
		{
			var childCnt = Models3D.Children.Count;
			for (int i = 0; i < childCnt; i++)
			{
				var model = Models3D.Children[i] as ModelVisual3D;
				if (model != null)
				{
					var chldrnCnt = model.Children.Count;
					for (int j = 0; j < chldrnCnt; j++)
					{
						var child = model.Children[j];
						if (child is ModelVisual3D)
						{
							var child3D = child as ModelVisual3D;
							if (child3D.Content == geometry)
							{
								return model.Content;
							}
						}
					}
				}
			}
			return null;
		}
        
        /// <summary>
        /// Matches the geometry itself or a direct child of a Model3DGroup; otherwise retries with
        /// the parent content from FindConnected. For example, a hit on the line overlay under m3d
        /// gives m3d.Content, which equals the view model's GeometryModel on the second pass.
        /// </summary>
        protected ResultVisualModel FindViewModel(Model3D geometry)
		{
			var cnt = ChannelViewModels.Count;
			for (int i = 0; i < cnt; i++)
			{
				var model = ChannelViewModels[i].GeometryModel;
				if (model is Model3DGroup)
				{
					var group = model as Model3DGroup;
					var grpCnt = group.Children.Count;
					for (int j = 0; j < grpCnt; j++)
					{
						if (group.Children[j] == geometry)
						{
							return ChannelViewModels[i];
						}
					}
				}
				// Also runs for groups, so a hit on the whole group still matches.
				if (model == geometry)
				{
					return ChannelViewModels[i];
				}
			}
			var connModel = FindConnected(geometry);
			if (connModel != null)
			{
				return FindViewModel(connModel);
			}
			return null;
		}

        /// <summary>
        /// Same lookup as FindViewModel, but over DeviceViewModels.
        /// </summary>
        protected ElementAssemblyVisualModel FindDeviceViewModel(Model3D geometry)
        {
            var cnt = DeviceViewModels.Count;
            for (int i = 0; i < cnt; i++)
            {
                var model = DeviceViewModels[i].GeometryModel;
                if (model is Model3DGroup)
                {
                    var group = model as Model3DGroup;
                    var grpCnt = group.Children.Count;
                    for (int j = 0; j < grpCnt; j++)
                    {
                        if (group.Children[j] == geometry)
                        {
                            return DeviceViewModels[i];
                        }
                    }
                }
                if (model == geometry)
                {
                    return DeviceViewModels[i];
                }
            }
            var connModel = FindConnected(geometry);
            if (connModel != null)
            {
                return FindDeviceViewModel(connModel);
            }
            return null;
        }
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public TALBEROView3D()
		{
			unvisibles = new List<Visual3D>();
			resultLines = new Dictionary<ResultVisualModel, Visual3D>();
			CreateBoreholeModel();
			InitializeComponent();
			// Comes after InitializeComponent because FindResource needs the XAML resources to be
			// loaded.
			InitConverters();
			// Lets the XAML bind to BoreholeViewModel and the collection properties of this
			// control.
			DataContext = this;
		}

		private void CreateBoreholeModel()
		{
			var bd = BoreholeData.Default();
			boreholeViewModel = new BoreholeViewModel(bd);
            // A change of depth or height clears the selection box through OnDepthHeightChanged.
            boreholeViewModel.DepthHeigthChanged += OnDepthHeightChanged;
		}

		private void InitConverters()
		{
			var depthConverter = (DepthPositionConverter)FindResource("DepthPositionConverter");
			if (depthConverter != null)
			{
				// The converter asks for the reference depth at conversion time, so later TopDepth
				// changes are picked up; it gets 0 while no borehole model exists.
				depthConverter.ReferenceDepth += () =>
				{
					return boreholeViewModel != null ? boreholeViewModel.TopDepth : 0;
				};
			}
		}

		private void ShowTestModel()
		{
		}
		#region 3D visual models

		#region line visual models
		/// <summary>
		/// Line colour and thickness are bound to LineColor and LineThickness of the view model, so
		/// their changes reach the visual without further code.
		/// </summary>
		protected LinesVisual3D CreateLinesVisual<T>(ElementCollectionVisualModel<T> vm)
		{
			var lv = new LinesVisual3D();
			AssignLinePoints(vm, lv);
			// set binding
			var lineColorBinding = new Binding("LineColor");
			lineColorBinding.Source = vm;
			lineColorBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			BindingOperations.SetBinding(lv, LinesVisual3D.ColorProperty, lineColorBinding);
			var thicknessBinding = new Binding("LineThickness");
			thicknessBinding.Source = vm;
			thicknessBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			BindingOperations.SetBinding(lv, LinesVisual3D.ThicknessProperty, thicknessBinding);
			return lv;
		}

		private static void AssignLinePoints<T>(ElementCollectionVisualModel<T> vm, LinesVisual3D lv)
		{
			// Flattens every point sequence into one list; for example, two sequences of two
			// points give four points, which LinesVisual3D draws as two segments. A new list is
			// assigned each time rather than changing the old one.
			var lineCnt = vm.LinePoints.Count;
			var lines = new List<Point3D>();
			for (int lidx = 0; lidx < lineCnt; lidx++)
			{
				lines.AddRange(vm.LinePoints[lidx]);
			}
			lv.Points = lines;
		}

		/// <summary>
		/// Visible overlays go in at index 0 of the model's children; hidden ones wait in
		/// unvisibles. The handler moves the same visual between the two places as LineVisible
		/// toggles.
		/// </summary>
		protected void ConnectToVisualModel<T>(Visual3D v, ElementCollectionVisualModel<T> vm, ModelVisual3D model)
		{
            if (vm.LineVisible)
            {
                model.Children.Insert(0, v);
            }
            else
            {
                unvisibles.Add(v);
            }
			vm.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == "LineVisible")
				{
                    var curVis = v;
					if (vm.LineVisible)
					{
					    unvisibles.Remove(curVis);
                        model.Children.Insert(0, curVis);
					}
					else
					{
						model.Children.Remove(curVis);
                        unvisibles.Add(curVis);
					}
				}
				// A new geometry or a new set of line points both rebuild the overlay points from
				// LinePoints.
				if (e.PropertyName == "GeometryModel")
				{
					var lv = v as LinesVisual3D;
					if (lv != null)
					{
						AssignLinePoints(vm, lv);
					}
				}
				if (e.PropertyName == "LinePoints")
				{
					var lv = v as LinesVisual3D;
					if (lv != null)
					{
						AssignLinePoints(vm, lv);
					}
				}
			};
		}

		private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}
		#endregion

		/// <summary>
		/// Adds the result model.
		/// </summary>
		/// <param name="vm">The vm.</param>
		protected void AddResultModel(ResultVisualModel vm)
		{
			// Added to the list first so hits on the new geometry can be resolved; Content is
			// bound, not copied, so replacing GeometryModel updates the viewport.
			ChannelViewModels.Add(vm);
			var m3d = new ModelVisual3D();
			var geometryBinding = new Binding("GeometryModel");
			geometryBinding.Source = vm;
			geometryBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			BindingOperations.SetBinding(m3d, ModelVisual3D.ContentProperty, geometryBinding);
			Models3D.Children.Add(m3d);

			var lv = CreateLinesVisual(vm);
			// The overlay becomes a child of m3d, which is what lets FindConnected map hits on it
			// back to m3d.Content.
			ConnectToVisualModel(lv, vm, m3d);
			var palett = TALBEROPalett3D.CreatePalett(vm);
			panelPaletts.Children.Add(palett);
		    // Selecting in the palette goes through the same HandleSelection path as a click in
		    // the viewport.
		    palett.Selected += HandleSelection;
		}

        /// <summary>
        /// Content is assigned once from GeometryModel rather than bound, and the line overlay is
        /// placed directly in the Devices container.
        /// </summary>
        public void PlaceDeviceModel(ElementAssembly<BaseElements> device)
        {
            if (device != null)
            {
                var devVM = new ElementAssemblyVisualModel(device);
                DeviceViewModels.Add(devVM);
                var m3d = new ModelVisual3D();
                m3d.Content = devVM.GeometryModel;
                Devices.Children.Add(m3d);
                var lv = CreateLinesVisual(devVM);
                ConnectToVisualModel(lv, devVM, Devices);
            }
        }

		/// <summary>
		/// Places the result model for the given result.
		/// </summary>
		/// <param name="result">The result.</param>
		public void PlaceResultModel(ElementResult result)
		{
			if (result != null)
			{
				var vm = ModelFactory.CreateResultModel(result);

				AddResultModel(vm);
			}
		}

		/// <summary>
		/// Places the channel model for the given channel.
		/// </summary>
		/// <param name="ch">The channel to create 3D view.</param>
		public void PlaceChannel3DModel(Channel ch)
		{
            // Refuses a new channel once any result or channel model is already shown.
            if (ChannelViewModels != null && ChannelViewModels.Count >= 1)
            {
                MessageBox.Show("DEMO version does not support Multi-Channel View." + Environment.NewLine +
                    "This can be done in FULL version only.", "DEMO VERSION", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            
            if (ch != null)
			{
				var chVisual = FindChannel3DModel(ch);
				if (chVisual != null)
				{
					MessageBox.Show("This channel already added to the view.", "Channel 3D model");
					return;
				}
				var dpthMatch = CheckChannelDepth(ch);
				if (!dpthMatch)
				{
					MessageBox.Show("This channel Depth Interval is not compatible with current one.", "Channel 3D model");
					return;
				}
				if (ChannelViewModels.Count == 0)
				{
					// The first channel sets the borehole top depth to its own top depth in
					// meters.
					boreholeViewModel.TopDepth = ch.DepthInterval.Top.Meter;
				}
				var vm = ModelFactory.CreateChannelModel(ch, boreholeViewModel);

				// When the channel is disposed, ChannelDisposed removes its model from the view.
				ch.Disposed += ChannelDisposed;
				if (vm == null)
				{
					MessageBox.Show("This channel type not supported for 3D View", "Channel 3D model");
					return;
				}
				AddResultModel(vm);
			}
		}

		/// <summary>
		/// Removes visuals and palette, detaches from the borehole, drops the model from the list,
		/// notifies listeners and clears the selection box, in that order.
		/// </summary>
		public void DeleteChannelModel(ChannelVisualModel3D vm)
		{
			DeleteChannelModelVisuals(vm);
			vm.DisconnectFromBorehole(boreholeViewModel);
            channelViewModels.Remove(vm);
            if (ChannelViewDisposed != null)
            {
                ChannelViewDisposed(vm, new EventArgs());
            }
            ResetSelectedBB();
		}

		private void ChannelDisposed(object sender, EventArgs eventArgs)
		{
			var ch = sender as Channel;
			if(ch != null)
			{
				var vm = FindChannel3DModel(ch);
				if (vm != null)
				{
					// Unsubscribes first so a further Disposed on the same channel does not run
					// the delete again.
					ch.Disposed -= ChannelDisposed;
					DeleteChannelModel(vm);
				}
			}
		}

		/// <summary>
		/// Both loops run backwards so RemoveAt does not shift indices still to be visited. Visuals
		/// are matched by reference to vm.GeometryModel, and their children (the line overlay) are
		/// cleared before removal; palettes are matched by DataContext.
		/// </summary>
		private void DeleteChannelModelVisuals(ChannelVisualModel3D vm)
		{
			var modGeom = vm.GeometryModel;
			int cnt = Models3D.Children.Count;
			for (int i = cnt - 1; i >= 0; i--)
			{
				var modVis = Models3D.Children[i] as ModelVisual3D;
				if (modVis != null && modVis.Content == modGeom)
				{
					modVis.Children.Clear();
					Models3D.Children.RemoveAt(i);
				}
			}

			cnt = panelPaletts.Children.Count;
			for (int i = cnt - 1; i >= 0; i--)
			{
				var paletteView = panelPaletts.Children[i] as TALBEROPalett3D;
				if (paletteView != null && paletteView.DataContext == vm)
				{
				    paletteView.Selected -= HandleSelection;
					paletteView.DataContext = null;
					panelPaletts.Children.RemoveAt(i); // remove palette from panel
				}
			}
		}

		#endregion

		#region internal helpers

		/// <summary>
		/// Compares only against the first channel model found. For example, an existing channel
		/// with step 0.1 and a new one with the same interval but step 0.2 gives false; with no
		/// channel model shown it gives true.
		/// </summary>
		private bool CheckChannelDepth(Channel ch)
		{
			var depthMatch = true;
			if (ChannelViewModels != null && ChannelViewModels.Count > 0)
			{
				var cnt = ChannelViewModels.Count;
				for (int i = 0; i < cnt; i++)
				{
					var chVm = ChannelViewModels[i] as ChannelVisualModel3D;
					if (chVm != null)
					{
						var chModel = chVm.Source;
						if (!(ch.DepthInterval != chModel.DepthInterval || ch.Step != chModel.Step))
						{
							break;
						}
						depthMatch = false;
						break;
					}
				}
			}
			return depthMatch;
		}

		/// <summary>
		/// Returns the first channel model in the list, or null if there is none.
		/// </summary>
		private ChannelVisualModel3D FindChannel3DModel()
		{
			if (ChannelViewModels != null && ChannelViewModels.Count > 0)
			{
				var cnt = ChannelViewModels.Count;
				for (int i = 0; i < cnt; i++)
				{
					var chVm = ChannelViewModels[i] as ChannelVisualModel3D;
					if (chVm != null)
					{
						return chVm;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Matches by reference to the source channel, so the same channel cannot be added twice.
		/// </summary>
		private ChannelVisualModel3D FindChannel3DModel(Channel ch)
		{
			if (ChannelViewModels != null && ChannelViewModels.Count > 0)
			{
				var cnt = ChannelViewModels.Count;
				for (int i = 0; i < cnt; i++)
				{
					var chVm = ChannelViewModels[i] as ChannelVisualModel3D;
					if (chVm != null && chVm.Source == ch)
					{
						return chVm;
					}
				}
			}
			return null;
		}

		private void RaiseSelectedChanged(object selected)
		{
			if (SelectedChanged != null)
			{
				SelectedChanged(selected);
			}
		}
		#endregion
		#region draggable and droppable viewport
		/// <summary>
		/// Accepts an ElementResult or Channel as a typed payload, or wrapped in the
		/// "GongSolutions.Wpf.DragDrop" format, and shows the Copy effect; anything else shows
		/// None.
		/// </summary>
		private void vieport_DragOver(object sender, DragEventArgs e)
		{
			var result = e.Data.GetData(typeof(ElementResult));
			var isAllowedDrop = result != null;
			if (!isAllowedDrop)
			{
				var ch = e.Data.GetData(typeof(TALBERO.Data.Channel));
				isAllowedDrop = ch != null;
			}
			if (!isAllowedDrop)
			{
				var data = e.Data.GetData("GongSolutions.Wpf.DragDrop");
				isAllowedDrop = data is ElementResult || data is TALBERO.Data.Channel;
			}
			if (isAllowedDrop)
			{
				e.Effects = DragDropEffects.Copy;
			}
			else
			{
				e.Effects = DragDropEffects.None;
			}
			e.Handled = true;
		}

		/// <summary>
		/// Checks the same formats in the same order; the drop is marked handled even when nothing
		/// matched.
		/// </summary>
		private void vieport_Drop(object sender, DragEventArgs e)
		{
			var result = e.Data.GetData(typeof(ElementResult)) as ElementResult;
			if (result != null)
			{
				PlaceResultModel(result);
				e.Handled = true;
				return;
			}
			var ch = e.Data.GetData(typeof (TALBERO.Data.Channel)) as TALBERO.Data.Channel;
			if (ch != null)
			{
				PlaceChannel3DModel(ch);
				e.Handled = true;
				return;
			}
			object data = e.Data.GetData("GongSolutions.Wpf.DragDrop");
			if (data is ElementResult)
			{
				result = data as ElementResult;
				PlaceResultModel(result);
				e.Handled = true;
				return;
			}
			if (data is TALBERO.Data.Channel)
			{
				ch = data as TALBERO.Data.Channel;
				PlaceChannel3DModel(ch);
				e.Handled = true;
				return;
			}
			e.Handled = true;
		}

		#endregion
		#region on selection
		private void OnDepthHeightChanged(object sender, EventArgs e)
		{
			if (sender == boreholeViewModel)
			{
				ResetSelectedBB();
			}
		}

        private void ResetSelectedBB()
        {
            // Only assigns when the box is not already empty.
            if (selectedbb.BoundingBox != Rect3D.Empty)
            {
                selectedbb.BoundingBox = Rect3D.Empty;
            }
        }

		private void Viewport_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			var vp = (HelixViewport3D)sender;
			// Only the first hit is used; clicking empty space clears the selection box.
			var result = Viewport3DHelper.FindHits(vp.Viewport, e.GetPosition(vp)).FirstOrDefault();
			if (result != null)
			{
				var gmodel = result.Model;
				HandleSelection(gmodel);
			}
            else
            {
                ResetSelectedBB();
            }
		}

        private void HandleSelection(Model3D gmodel)
        {
            object selected = null;
            var bbox = Rect3D.Empty;
            // The pipe, borehole pipe and depth arrow all select the borehole view model, and the
            // box always uses the borehole pipe bounds.
            if (gmodel == Pipe.Model || gmodel == BoreholePipe.Model || gmodel == DepthArrow.Model)
            {
                selected = boreholeViewModel;
                bbox = BoreholePipe.Model.Bounds;
            }
            else
            {
                var vm3d = FindViewModel(gmodel);
                if (vm3d != null)
                {
                    bbox = gmodel.Bounds;
                    selected = vm3d;
                }
                else
                {
                    var dvice = FindDeviceViewModel(gmodel);
                    if (dvice != null)
                    {
                        bbox = gmodel.Bounds;
                        selected = dvice;
                    }
                }   
            }
            selectedbb.BoundingBox = bbox;            
            if (bbox != Rect3D.Empty)
            {
                // Tube diameter scales with the box size: a 10 × 20 × 30 box gives 60 / 2000 =
                // 0.03.
                selectedbb.Diameter = (bbox.SizeX + bbox.SizeY + bbox.SizeZ) / 2000;
            }
            // An unknown model clears the box but raises no event.
            if (selected != null)
            {
                RaiseSelectedChanged(selected);
            }
        }
		#endregion

		/// <summary>
		/// With Shift held the wheel scrolls depth instead of reaching the viewport: delta =
		/// ViewHeight / 5 × (−Delta / 120). With ViewHeight 50, one notch of +120 gives −10, and
		/// Ctrl makes it −100.
		/// </summary>
		private void Viewport_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			if ((Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift)))
			{
				if (BoreholeViewModel != null)
				{
					double delta = BoreholeViewModel.ViewHeight / 5;
					delta *= -e.Delta / 120.0;
					if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
					{
						delta *= 10;
					}

					BoreholeViewModel.TopDepth += delta;
				}
				e.Handled = true;
			}
		}
	}
}
