/*
 * Lets one caller-supplied scale listener receive both pinch scaling and, after a pinch has ended,
 * OnScale calls driven by scrolling. Every touch event goes to a ScaleGestureDetector. Once a
 * scale has ended, _mustScroll makes the result come from a GestureDetector, whose OnScroll calls
 * the listener's OnScale. The inner scale listener stops repeated begin and end callbacks within
 * one touch sequence.
 */
using System;
using Android.Content;
using Android.Views;

namespace Mobile.Droid.miriNex.Views.Chart.Zoom
{
	public class CustomGestureDetector : IDisposable
	{
		private readonly GestureDetector _gestureDetector;
		private readonly ScaleGestureDetector _scaleGestureDetector;
		private readonly CustomScaleDetectorListener _customScaleDetectorListener;

		/// <summary>
		/// _isScaling follows the begin and end events raised to the caller. _mustScroll is set at
		/// scale end and cleared at scale begin. _isGestureInProgress lasts from a down event to
		/// the next up-type event.
		/// </summary>
		private bool _isScaling;
		private bool _mustScroll;
		private bool _isGestureInProgress;
		
		public CustomGestureDetector(Context context, ScaleGestureDetector.SimpleOnScaleGestureListener gestureListener)
		{
			_customScaleDetectorListener = new CustomScaleDetectorListener(this, gestureListener);
			_scaleGestureDetector = new ScaleGestureDetector(context, _customScaleDetectorListener);
			_gestureDetector = new GestureDetector(context, new CustomDetectorListener(gestureListener, _scaleGestureDetector));

			_customScaleDetectorListener.ScaleBegan += OnScaleBegan;
			_customScaleDetectorListener.ScaleEnded += OnScaleEnded;
		}

		private void OnScaleBegan()
		{
			_isScaling = true;
		}

		private void OnScaleEnded()
		{
			_isScaling = false;
		}

		public bool OnTouchEvent(MotionEvent ev)
		{
			if (ev.Action == MotionEventActions.PointerDown ||
				ev.Action == MotionEventActions.Pointer2Down ||
				ev.Action == MotionEventActions.Down)
			{
				if (!_isGestureInProgress)
					_isGestureInProgress = true;
			}
			else
			if (ev.Action == MotionEventActions.PointerUp ||
				ev.Action == MotionEventActions.Pointer2Up ||
				ev.Action == MotionEventActions.Cancel ||
				ev.Action == MotionEventActions.Up)
			{
				// The first up-type event after a down forces OnScaleEnd and returns true without
				// reaching either detector. Because _isGestureInProgress is cleared first, that
				// forced end passes the repeated-end guard.
				if (_isGestureInProgress)
				{
					_isGestureInProgress = false;
					_customScaleDetectorListener.OnScaleEnd(_scaleGestureDetector);
					return true;
				}
			}

			var isScaleDetectorTouched = _scaleGestureDetector.OnTouchEvent(ev);

			// The scale detector always sees the event. While _mustScroll is set, the gesture
			// detector's result is returned instead.
			if (!_mustScroll)
				return isScaleDetectorTouched;

			return _gestureDetector.OnTouchEvent(ev);
		}

		public void Dispose()
		{
			_customScaleDetectorListener.ScaleBegan -= OnScaleBegan;
			_customScaleDetectorListener.ScaleEnded -= OnScaleEnded;
		}
		
		private class CustomDetectorListener : GestureDetector.SimpleOnGestureListener
		{
			private readonly ScaleGestureDetector.SimpleOnScaleGestureListener _gestureListener;
			private readonly ScaleGestureDetector _scaleGestureDetector;

			public CustomDetectorListener(ScaleGestureDetector.SimpleOnScaleGestureListener gestureListener, ScaleGestureDetector scaleGestureDetector)
			{
				_gestureListener = gestureListener;
				_scaleGestureDetector = scaleGestureDetector;
			}

			public override bool OnScroll(MotionEvent? e1, MotionEvent? e2, float distanceX, float distanceY)
			{
				// Scrolling reuses the caller's OnScale with the scale detector, and the scroll
				// distances are ignored.
				return _gestureListener.OnScale(_scaleGestureDetector);
			}
		}
		
		private class CustomScaleDetectorListener : ScaleGestureDetector.SimpleOnScaleGestureListener
		{
			private readonly CustomGestureDetector _parent;
			private readonly ScaleGestureDetector.SimpleOnScaleGestureListener _gestureListener;

			public CustomScaleDetectorListener(CustomGestureDetector parent, ScaleGestureDetector.SimpleOnScaleGestureListener gestureListener)
			{
				_parent = parent;
				_gestureListener = gestureListener;
			}

			public override bool OnScale(ScaleGestureDetector detector)
			{
				return _gestureListener.OnScale(detector);
			}

			public override bool OnScaleBegin(ScaleGestureDetector detector)
			{
				_parent._mustScroll = false;
				
				// A begin that arrives while a scale is already running in the same touch sequence
				// is not passed on, so the caller sees one begin per gesture.
				if (_parent._isScaling && _parent._isGestureInProgress)
					return true;

				var result = _gestureListener.OnScaleBegin(detector);
				ScaleBegan?.Invoke();
				
				return result;
			}

			public override void OnScaleEnd(ScaleGestureDetector detector)
			{
				_parent._mustScroll = true;
				
				// An end that arrives while both flags are set is not passed on, but it still sets
				// _mustScroll.
				if (_parent._isScaling && _parent._isGestureInProgress)
					return;

				_gestureListener.OnScaleEnd(detector);
				ScaleEnded?.Invoke();
			}

			public event Action? ScaleEnded;
			public event Action? ScaleBegan;
		}
	}
}
