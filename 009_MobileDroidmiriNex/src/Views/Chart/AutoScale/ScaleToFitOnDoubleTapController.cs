/*
 * Rescales a chart panel's Y axis when the axis is double-tapped. The constructor hooks the axis's
 * Touch event to a gesture detector whose listener calls the panel view model's ScaleToFit.
 * Dispose unhooks the event and releases the detector, so it must run when the axis is torn down.
 */
using System;
using Android.Views;
using Mobile.Droid.miriNex.Views.Chart.Axes.Y;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.Droid.miriNex.Views.Chart.AutoScale;

/// <summary>
/// A double tap on the panel's price scale fits the scale to the visible bars again (and turns
/// auto rescale back on).
/// </summary>
public sealed class ScaleToFitOnDoubleTapController : IDisposable
{
	private readonly YAxis _yAxis;
	private readonly GestureDetectorForDoubleClickBindingWithLogs _gestureDetector;

	public ScaleToFitOnDoubleTapController(IPanelViewModel panelViewModel, YAxis yAxis)
	{
		_yAxis = yAxis;
		// The axis's Context must already be set, because the detector is built with it.
		_gestureDetector = new GestureDetectorForDoubleClickBindingWithLogs(yAxis.Context!, new DoubleTapListener(panelViewModel.ScaleToFit));
		_yAxis.Touch += OnTouch;
	}

	private void OnTouch(object? sender, View.TouchEventArgs e)
	{
		// A touch counts as handled only when the detector reports that it consumed it. A null
		// Event is left unhandled.
		e.Handled = e.Event != null && _gestureDetector.OnTouchEvent(e.Event);
	}

	public void Dispose()
	{
		_yAxis.Touch -= OnTouch;
		// Called after unhooking, so no touch can reach a released detector.
		_gestureDetector.DisposeFromOurCode();
	}

	private sealed class DoubleTapListener : GestureDetector.SimpleOnGestureListener
	{
		private readonly Action _onDoubleTap;

		public DoubleTapListener(Action onDoubleTap)
		{
			_onDoubleTap = onDoubleTap;
		}

		/// <summary>
		/// Returning true on the down event makes the detector report it as consumed. The axis then
		/// keeps receiving the rest of the gesture, which the detector needs to see a second tap.
		/// </summary>
		public override bool OnDown(MotionEvent e) => true;

		public override bool OnDoubleTap(MotionEvent e)
		{
			_onDoubleTap();
			return true;
		}
	}
}
