/*
 * Subscribes to the Y axis's touch events in the constructor and unsubscribes in Dispose. A Down
 * records the finger's Y; each Move turns the movement since the last event into a new price per
 * pixel and a new Y transformation. Any other action ends the highlight. _lastY and _isZooming
 * carry the gesture from one event to the next.
 */
using System;
using Android.Views;
using Core.Tools.System;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Axes.Y;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.Droid.miriNex.Views.Chart.Zoom
{
	/// <summary>
	/// Stretches a panel's price scale when one finger drags up or down on its Y axis (up zooms
	/// in), around the price in the middle of the panel. The panel then keeps the scale the user
	/// set instead of rescaling by itself. The panel's separator is highlighted while stretching.
	/// </summary>
	public sealed class PanelZoomController : IDisposable
	{
		/// <summary>
		/// Each 200 pixels dragged upwards halves the price per pixel, doubling the zoom; 200
		/// pixels downwards doubles it.
		/// </summary>
		private const double PixelsPerDoubling = 200;
		/// <summary>
		/// About half opacity on the 0..255 alpha scale.
		/// </summary>
		private const byte HighlightAlpha = 128;
		private readonly View _panelView;
		private readonly View _separatorView;
		private readonly Func<Argb> _separatorColor;
		private readonly YAxis _yAxis;
		private readonly IPanelViewModel _panelViewModel;
		private float _lastY;
		private bool _isZooming;

		public PanelZoomController(View panelView, View separatorView, Func<Argb> separatorColor, YAxis yAxis,
			IPanelViewModel panelViewModel)
		{
			_panelView = panelView;
			_separatorView = separatorView;
			_separatorColor = separatorColor;
			_yAxis = yAxis;
			_panelViewModel = panelViewModel;
			_yAxis.Touch += OnTouch;
		}

		private void OnTouch(object? sender, View.TouchEventArgs e)
		{
			var motionEvent = e.Event;
			// Multi-finger events are left unhandled for other listeners and do not end a zoom in
			// progress.
			if (motionEvent == null || motionEvent.PointerCount != 1)
			{
				e.Handled = false;
				return;
			}

			switch (motionEvent.Action)
			{
				case MotionEventActions.Down:
					_lastY = motionEvent.GetY();
					e.Handled = true;
					break;
				case MotionEventActions.Move:
					if (!_isZooming)
					{
						_isZooming = true;
						// The highlight is applied only on the first Move, not on every one.
						_separatorView.SetBackgroundColor(_separatorColor().WithAlpha(HighlightAlpha).ToAndroidColor());
					}

					// Screen Y grows downwards, so the delta is positive when the finger moves up.
					Stretch(_lastY - motionEvent.GetY());
					_lastY = motionEvent.GetY();
					e.Handled = true;
					break;
				// Up, Cancel and every other action restore the separator and leave the event
				// unhandled.
				default:
					StopZoom();
					e.Handled = false;
					break;
			}
		}

		private void Stretch(float deltaPixels)
		{
			int height = _panelView.Height;
			IYTransformation current = _panelViewModel.PanelContext.YTransformation;
			if (height <= 0 || current == null)
			{
				return;
			}

			// Example: height 400, PixelPrice 0.01, middle price 1.2000 and a 200-pixel upward
			// drag give a pixelPrice of 0.005, so the transformation is built from 1.2000 + 0.005
			// * 200 = 1.2010.
			double middlePrice = current.GetPriceByPixel(height / 2d);
			double pixelPrice = current.PixelPrice / Math.Pow(2, deltaPixels / PixelsPerDoubling);

			_panelViewModel.PanelContext.YTransformation = new YTransformation(middlePrice + pixelPrice * height / 2d, pixelPrice);
			// ScaleMode is set before the change notification, so anything the notification
			// triggers already reads LongTouch.
			_panelViewModel.ScaleMode = ScaleMode.LongTouch;
			_panelViewModel.OnYTransformationChanged();
		}

		private void StopZoom()
		{
			if (!_isZooming)
			{
				return;
			}

			_isZooming = false;
			_separatorView.SetBackgroundColor(_separatorColor().ToAndroidColor());
		}

		public void Dispose()
		{
			_yAxis.Touch -= OnTouch;
		}
	}
}
