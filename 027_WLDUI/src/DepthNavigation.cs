/*
 * Adds mouse and keyboard navigation to a DynamicDataDisplay plotter, mostly along the vertical
 * axis. A plain left drag pans vertically, and an Alt drag pans in both directions. Shift or Ctrl
 * with a left drag draws a selection rectangle, which becomes the new visible area on release. The
 * wheel pans vertically, or zooms around the cursor when Alt is held. Mouse handlers are attached
 * to the parent when the plotter attaches and removed on detach. The isPanning and isZooming flags
 * are set on mouse down and cleared on mouse up, lost focus or Escape, and they decide what each
 * mouse move does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Documents;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Common;
using Microsoft.Research.DynamicDataDisplay.Navigation;

namespace  WLDUI
{

  public class DepthNavigation : NavigationBase
    {
        /// <summary>
        /// Zoom factor per wheel notch of 120 delta units; MouseWheelZoom raises it to the number
        /// of notches.
        /// </summary>
        private const double wheelZoomSpeed = 1.2;
        /// <summary>
        /// Data units of vertical shift per unit of wheel delta, so one notch of 120 moves the
        /// visible area by about 40 units.
        /// </summary>
        private const double wheelPanSpeed = 0.333;

        private AdornerLayer adornerLayer;
        /// <summary>
        /// Stops the selection adorner from being added twice while one zoom drag is running.
        /// </summary>
        private bool adornerAdded = false;
        /// <summary>
        /// Set in StartZoom, then re-read from the physical Shift keys on every move in
        /// UpdateZoomRect.
        /// </summary>
        private bool shouldKeepRatioWhileZooming = false;
        private Microsoft.Research.DynamicDataDisplay.Navigation.RectangleSelectionAdorner selectionAdorner;
        /// <summary>
        /// Selection rectangle in screen coordinates, clipped to the plot output. It stays null
        /// until the mouse moves during a zoom and is cleared again once applied.
        /// </summary>
        private Rect? zoomRect = null;

        private bool isZooming = false;
        private bool isPanning = false;
        /// <summary>
        /// Pan anchor in data coordinates; each mouse move shifts the visible area so this data
        /// point stays under the cursor.
        /// </summary>
        private Point panningStartPointInViewport;
        private Point zoomStartPoint;
        private Point panningStartPointInScreen;

        public DepthNavigation() { }

        protected AdornerLayer AdornerLayer
        {
            get
            {
                // The lookup returns null when no adorner layer exists above this element, so only
                // a non-null result is cached and a later call tries again.
                if (adornerLayer == null)
                {
                    adornerLayer = AdornerLayer.GetAdornerLayer(this);

                    if (adornerLayer != null)
                    {
                        // Keeps the selection rectangle from taking mouse input meant for the plot
                        // underneath.
                        adornerLayer.IsHitTestVisible = false;
                    }
                }

                return adornerLayer;
            }
        }
        protected override void OnPlotterAttached(Plotter plotter)
        {
            base.OnPlotterAttached(plotter);

            // Mouse handlers go on the parent rather than on this element, so presses anywhere
            // inside the parent are seen. The key handler goes on the plotter, which OnMouseDown
            // focuses.
            Mouse.AddMouseDownHandler(Parent, OnMouseDown);
            Mouse.AddMouseMoveHandler(Parent, OnMouseMove);
            Mouse.AddMouseUpHandler(Parent, OnMouseUp);

            Mouse.AddMouseWheelHandler(Parent, OnMouseWheel);
            plotter.KeyDown += new KeyEventHandler(OnParentKeyDown);
        }
        protected override void OnPlotterDetaching(Plotter plotter)
        {
            // Mirrors OnPlotterAttached: each handler added there must be removed here with the
            // same target, or the parent and plotter keep calling into a detached navigation.
            plotter.KeyDown -= new KeyEventHandler(OnParentKeyDown);

            Mouse.RemoveMouseDownHandler(Parent, OnMouseDown);
            Mouse.RemoveMouseMoveHandler(Parent, OnMouseMove);
            Mouse.RemoveMouseUpHandler(Parent, OnMouseUp);

            Mouse.RemoveMouseWheelHandler(Parent, OnMouseWheel);

            base.OnPlotterDetaching(plotter);
        }
        private void OnParentKeyDown(object sender, KeyEventArgs e)
        {
            // Escape or Backspace cancels a zoom drag without changing the visible area; panning
            // is not affected.
            if (e.Key == Key.Escape || e.Key == Key.Back)
            {
                if (isZooming)
                {
                    isZooming = false;
                    zoomRect = null;

                    ReleaseMouseCapture();
                    RemoveSelectionAdorner();

                    e.Handled = true;
                }
            }
        }

        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Events already consumed elsewhere are skipped, and this handler marks its own as
            // handled so no other handler reacts to the same wheel turn.
            if (e.Handled) return;
            if (IsAlt)
            {
                Point mousePos = e.GetPosition(this);
                // Negated before MouseWheelZoom, so a forward turn with positive Delta gives a
                // factor below one there, and a backward turn gives a factor above one.
                int wheelDelta = -e.Delta;
                MouseWheelZoom(mousePos, wheelDelta);
            }
            else
            {
                MouseWheelPan(e.Delta);
            }

            e.Handled = true;
        }

        private void AddSelectionAdorner()
        {
            if (!adornerAdded)
            {
                AdornerLayer layer = AdornerLayer;
                if (layer != null)
                {
                    // Border starts as the current zoomRect, which is null at the start of a drag;
                    // UpdateSelectionAdorner updates it as the mouse moves.
                    selectionAdorner = new RectangleSelectionAdorner(this) { Border = zoomRect };
                    layer.Add(selectionAdorner);
                    adornerAdded = true;
                }
            }
        }
        private void RemoveSelectionAdorner()
        {
            AdornerLayer layer = AdornerLayer;
            if (layer != null)
            {
                layer.Remove(selectionAdorner);
                adornerAdded = false;
            }
        }
        /// <summary>
        /// Relies on the adorner that AddSelectionAdorner created in StartZoom.
        /// </summary>
        private void UpdateSelectionAdorner()
        {
            selectionAdorner.Border = zoomRect;
            selectionAdorner.InvalidateVisual();
        }

        protected bool IsZooming
        {
            get
            {
                return isZooming;
            }
        }
        protected bool IsPanning
        {
            get
            {
                return isPanning;
            }
        }
        protected Point PanningStartPointInViewport
        {
            get
            {
                return panningStartPointInViewport;
            }
        }

        private static bool IsShiftOrCtrl
        {
            get
            {
                ModifierKeys keys = Keyboard.Modifiers;
                // OR-ing a flag into the current modifiers leaves them unchanged only if that flag
                // is already set. So this tests for Shift or Ctrl while allowing other modifiers
                // too.
                return (keys | ModifierKeys.Shift) == keys || (keys | ModifierKeys.Control) == keys;
            }
        }
        private static bool IsAlt
        {
            get
            {
                ModifierKeys keys = Keyboard.Modifiers;
                return (keys | ModifierKeys.Alt) == keys;
            }
        }
        /// <summary>
        /// A left press with no modifier, or with Alt held, starts a pan. Alt combined with Shift
        /// or Ctrl satisfies both this and ShouldStartZoom, and OnMouseDown then starts both.
        /// </summary>
        protected virtual bool ShouldStartPanning(MouseButtonEventArgs e)
        {
            return e.ChangedButton == MouseButton.Left && (Keyboard.Modifiers == ModifierKeys.None || IsAlt);
        }
        protected virtual bool ShouldStartZoom(MouseButtonEventArgs e)
        {
            return e.ChangedButton == MouseButton.Left && IsShiftOrCtrl;
        }

        protected virtual void StartPanning(MouseButtonEventArgs e)
        {
            panningStartPointInScreen = e.GetPosition(this);
            // Converting the press to data coordinates gives the anchor that OnMouseMove keeps
            // under the cursor.
            panningStartPointInViewport = panningStartPointInScreen.ScreenToViewport(Viewport.Transform);

            // Paired with CaptureNewValue in StopPanning, so the whole drag becomes one undo step.
            Plotter2D.UndoProvider.CaptureOldValue(Viewport, Viewport2D.VisibleProperty, Viewport.Visible);
            isPanning = true;

            Viewport.PanningState = Viewport2DPanningState.Panning;
        }
        protected virtual void StartZoom(MouseButtonEventArgs e)
        {
            zoomStartPoint = e.GetPosition(this);
            Rect output = Viewport.Output;
            if (output.Contains(zoomStartPoint))
            {
                isZooming = true;

                AddSelectionAdorner();
                CaptureMouse();
                // Here only Shift on its own selects ratio keeping, but UpdateZoomRect re-reads it
                // from the Shift keys on each move.
                shouldKeepRatioWhileZooming = Keyboard.Modifiers == ModifierKeys.Shift;

                e.Handled = true;
            }
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            bool shouldStartPan = ShouldStartPanning(e);
            if (shouldStartPan)
            {
                StartPanning(e);
            }

            bool shouldStartZoom = ShouldStartZoom(e);
            if (shouldStartZoom)
            {
                StartZoom(e);
            }

            // Focusing the plotter lets its KeyDown reach OnParentKeyDown, so Escape can cancel a
            // zoom.
            if (!Plotter.IsFocused)
            {
                Plotter.Focus();
                e.Handled = true;
            }
        }
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!isPanning && !isZooming) return;

            if (isPanning && e.LeftButton == MouseButtonState.Pressed)
            {
                // Capture is taken on the first move of a pan, so the drag keeps tracking when the
                // cursor leaves the element.
                if (!IsMouseCaptured)
                {
                    CaptureMouse();
                }

                Point cur = e.GetPosition(this).ScreenToViewport(Viewport.Transform);
                Point start = Viewport.Visible.Location;
                // Example: the anchor is at y=100 and the cursor now maps to y=90. The offset is
                // +10, so the visible location rises by 10 and y=100 is back under the cursor. The
                // anchor itself never changes during a drag.
                Vector offset = panningStartPointInViewport - cur;
                // unless alt pressed, only pan y axis
                 bool pany = !IsAlt;
                if (pany)
                {
                offset.X = 0;
                }
                start += offset;

                // Visible is set only for a real offset, so in vertical-only mode a purely
                // horizontal move causes no viewport update.
                if (offset.X != 0 || offset.Y != 0)
                {
                    // The cursor shows the allowed direction: north-south only, or all directions
                    // with Alt.
                    if (pany)
                      { Cursor = Cursors.ScrollNS; }
                    else
                      { Cursor = Cursors.ScrollAll; }

                    DataRect rect = Viewport.Visible;
                    rect.Location = start;
                    Viewport.Visible = rect;
                }

                e.Handled = true;
            }
            else if (isZooming && e.LeftButton == MouseButtonState.Pressed)
            {
                Point zoomEndPoint = e.GetPosition(this);
                UpdateZoomRect(zoomEndPoint);
                e.Handled = true;
            }
        }
        private static bool IsShiftPressed()
        {
            return Keyboard.IsKeyDown(Key.LeftShift) ||
                     Keyboard.IsKeyDown(Key.RightShift);
        }
        private void UpdateZoomRect(Point zoomEndPoint)
        {
            Rect output = Viewport.Output;

            // The drag started inside the output area, so the clipped rectangle always contains at
            // least the start point.
            Rect rect = new Rect(zoomStartPoint, zoomEndPoint);
            rect.Intersect(output);

            shouldKeepRatioWhileZooming = IsShiftPressed();

            // A selection that is relatively taller than the output has its height cut; otherwise
            // its width is cut. Example: an output of 400x200 (ratio 2) and a 100x100 selection
            // give a height of 50. If the drag went upward, the shortened rectangle no longer
            // holds the start point, so it is shifted by the removed 50 to stay anchored there.
            if (shouldKeepRatioWhileZooming)
            {
                double newWidthToHeightRatio = rect.Width / rect.Height;
                double ratio = output.Width / output.Height;

                // A zero-height selection gives an infinite ratio and takes the width branch,
                // which shrinks the width to zero.
                if (newWidthToHeightRatio < ratio)
                {
                    double oldHeight = rect.Height;
                    double newHeight = rect.Width / ratio;

                    rect.Height = newHeight;

                    if (!rect.Contains(zoomStartPoint))
                    {
                        rect.Offset(0, oldHeight - newHeight);
                    }
                }
                else
                {
                    double oldWidth = rect.Width;
                    double newWidth = rect.Height * ratio;

                    rect.Width = newWidth;

                    if (!rect.Contains(zoomStartPoint))
                    {
                        rect.Offset(oldWidth - newWidth, 0);
                    }
                }
            }

            zoomRect = rect;
            UpdateSelectionAdorner();
        }

        private void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            OnParentMouseUp(e);
        }
        protected virtual void OnParentMouseUp(MouseButtonEventArgs e)
        {
            // A left release ends a pan first; a zoom ends only when no pan was running.
            if (isPanning && e.ChangedButton == MouseButton.Left)
            {
                isPanning = false;

                StopPanning(e);
            }
            else if (isZooming && e.ChangedButton == MouseButton.Left)
            {
                isZooming = false;

                StopZooming();
            }
        }
        protected virtual void StopZooming()
        {
            // zoomRect is null when the mouse never moved after the press, and then the visible
            // area is left as it was.
            if (zoomRect != null)
            {
                Rect output = Viewport.Output;
                Rect r = zoomRect.Value;

                // Both corners are mapped from screen to data coordinates with the current
                // transform before the visible rectangle is replaced.
                Point p1 = r.TopLeft.ScreenToViewport(Viewport.Transform);
                Point p2 = zoomRect.Value.BottomRight.ScreenToViewport(Viewport.Transform);

                DataRect visible = new DataRect(p1, p2);

                Viewport.Visible = visible;

                // Clearing the rect ends the zoom.
                zoomRect = null;
            }

            // The adorner and mouse capture are released whether or not a rectangle was drawn.
            ReleaseMouseCapture();

            RemoveSelectionAdorner();
        }
        protected virtual void StopPanning(MouseButtonEventArgs e)
        {
            // Capture new visible rect for undo operation
            Plotter2D.UndoProvider.CaptureNewValue(Plotter2D.Viewport, Viewport2D.VisibleProperty,
                Viewport.Visible);

            if (!Plotter.IsFocused)
            {
                Plotter2D.Focus();
            }

            Plotter2D.Viewport.PanningState = Viewport2DPanningState.NotPanning;

            ReleaseMouseCapture();
            // Clearing the local value lets the cursor fall back from ScrollNS or ScrollAll to its
            // inherited or default value.
            ClearValue(FrameworkElement.CursorProperty);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // Losing focus cancels both gestures: the zoom rectangle is not applied, and no new
            // undo value is captured for the pan.
            if (isZooming)
            {
                RemoveSelectionAdorner();
                isZooming = false;
            }
            if (isPanning)
            {
                Plotter2D.Viewport.PanningState = Viewport2DPanningState.NotPanning;
                isPanning = false;
            }

            ReleaseMouseCapture();
            base.OnLostFocus(e);
        }

        private void MouseWheelZoom(Point mousePos, double wheelRotationDelta)
        {
            // The cursor position in data coordinates is passed to ZoomX or ZoomY as the point the
            // zoom is taken around.
            Point p = mousePos.ScreenToViewport(Viewport.Transform);

            // One notch (delta 120) gives 1.2 and two notches give 1.44. For negative deltas the
            // factor is inverted, so one notch gives about 0.83.
            double factor = Math.Pow(wheelZoomSpeed, Math.Abs(wheelRotationDelta / 120));
            if (wheelRotationDelta < 0)
                factor = 1 / factor;

            // if alt pressed, only zoom x axis
            if (IsAlt)
            Viewport.Visible = DataRectExtensions.ZoomX(Viewport.Visible, p, factor);
            else 
            Viewport.Visible = DataRectExtensions.ZoomY(Viewport.Visible, p, factor);     
        }
        /// <summary>
        /// Only the location of the visible rectangle moves, along Y; its size stays the same.
        /// Example: a delta of 120 moves it by 120 × 0.333 ≈ 40 data units.
        /// </summary>
        private void MouseWheelPan(double wheelRotationDelta)
        {
            DataRect dataRect = Viewport.Visible;
            Point center = dataRect.Location;
            center += new Vector(0, wheelRotationDelta * wheelPanSpeed);

            dataRect.Location = center;

            Viewport.Visible = dataRect;
        }
    }
    
}
