/*
 * Turns two-finger touches on a grid view into zoom calls for a chart panel by feeding them to a
 * CustomGestureDetector built around a ZoomGestureListener. OnTouch claims exclusive two-finger
 * gestures from the shared coordinator when a pinch starts. It releases the claim and resets the
 * chart mode to Default when fewer than two pointers remain, when the gesture ends, or when the
 * claim fails.
 */
using System;
using Mobile.Droid.Infrastructure;
using Android.Views;
using Mobile.Domain.TestInstrumentation;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Services;

namespace Mobile.Droid.miriNex.Views.Chart.Zoom
{
	public class ZoomController : MemoryTrackingObject, IDisposable
	{
		private readonly IChartContext _chartContext;
		private readonly View _gridArea;
		private readonly IPanelViewModel _panelViewModel;
		private readonly CustomGestureDetector _customGestureDetector;
		private bool _isZooming;
		private bool _hasExclusiveTwoFingerGestures;

		public ZoomController(View gridArea, IPanelViewModel panelViewModel, IZoomService zoomService)
		{
			_gridArea = gridArea;
			_panelViewModel = panelViewModel;
			_chartContext = _panelViewModel.ChartContext;

			var zoomGestureListener = new ZoomGestureListener(_panelViewModel, zoomService);
			_customGestureDetector = new CustomGestureDetector(_gridArea.Context!, zoomGestureListener);

			_gridArea.Touch += OnTouch;
		}

		private void StopZoom()
		{
			_hasExclusiveTwoFingerGestures = false;
			_isZooming = false;
		}

		public void Dispose()
		{
			_gridArea.Touch -= OnTouch;
			_customGestureDetector.Dispose();
		}

		private void OnTouch(object? sender, View.TouchEventArgs e)
		{
			var motionEvent = e.Event;
			if (motionEvent == null)
				return;

			// A single pointer ends any zoom. The claim is released, and the chart mode is reset
			// only if this controller held the claim.
			if (motionEvent.PointerCount < 2)
			{
				DroidInfrastructureServices.GestureCoordinator.ReleaseExclusiveForTwoFingerGestures(this);
				if (_hasExclusiveTwoFingerGestures)
					_chartContext.Mode.SetValue(ChartMode.Default);
				StopZoom();

				return;
			}

			// If the current mode disallows interaction, the claim is dropped without changing the
			// mode.
			if (!_chartContext.Mode.Value.IsInteractionAllowed())
			{
				DroidInfrastructureServices.GestureCoordinator.ReleaseExclusiveForTwoFingerGestures(this);
				StopZoom();

				return;
			}

			// Exclusivity is requested only for a pinch. Two-finger moves that are not pinches
			// still reach the detector without a claim.
			if (ChartGestureUtils.IsPinching(motionEvent))
			{
				if (!_hasExclusiveTwoFingerGestures)
				{
					if (!DroidInfrastructureServices.GestureCoordinator.TryAcquireExclusiveTwoFingerGestures(this))
					{
						_chartContext.Mode.SetValue(ChartMode.Default);
						StopZoom();
						return;
					}
					else
						_hasExclusiveTwoFingerGestures = true;
				}
			}
			
			// Every two-finger event that passes these checks sets ScaleMode to LongTouch before
			// the detector runs.
			_panelViewModel.ScaleMode = ScaleMode.LongTouch;

			var isScaling = _customGestureDetector.OnTouchEvent(motionEvent);
			if (isScaling)
			{
				if (!_isZooming)
				{
					_isZooming = true;
				}
			}

			if (motionEvent.Action == MotionEventActions.Cancel || motionEvent.Action == MotionEventActions.Up)
			{
				DroidInfrastructureServices.GestureCoordinator.ReleaseExclusiveForTwoFingerGestures(this);
				_chartContext.Mode.SetValue(ChartMode.Default);
				StopZoom();
			}
		}
	}
}
