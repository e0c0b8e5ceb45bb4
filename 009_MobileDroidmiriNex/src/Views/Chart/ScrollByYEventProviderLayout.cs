/*
 * Frame layout that decides when a vertical scroll gesture is taken from its children and given to
 * a ScrollYGestureListener, whose Scrolled deltas it raises again through its own Scrolled event.
 * OnInterceptTouchEvent counts consecutive Move events that keep the same pointer count. It then
 * sends one-finger and two-finger events to checks against the shared gesture coordinator. The
 * listener is created and set as the touch listener when the layout is attached to a window.
 */
using System;
using Mobile.Droid.Infrastructure;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.Views.GestureRecognizers;
using Mobile.ViewModels.Chart.Services;
using View = Android.Views.View;

namespace Mobile.Droid.miriNex.Views.Chart
{
	[Register("mirinex.ScrollByYEventProviderLayout")]
	public sealed class ScrollByYEventProviderLayout : global::Android.Widget.FrameLayout
	{
		/// <summary>
		/// A scroll needs this many consecutive Move events with an unchanged pointer count before
		/// it can be intercepted, unless the listener already holds the two-finger capture.
		/// </summary>
		private const int MotionEventsInARowToStartScrolling = 3;
		private readonly IGestureCoordinator _gestureCoordinator;
		private int _potentialScrollGesturesInARow;
		private int _previousPointerCount;

		private ScrollYGestureListener? _scrollYGestureListener;
		/// <summary>
		/// When set, a one-finger move is intercepted only if its X is not left of the hit rect's
		/// right edge minus this width. Null disables the check.
		/// </summary>
		private float? _touchableZoneFromRightSideWidth;

		public ScrollByYEventProviderLayout(Context context, IAttributeSet? attrs = null) : base(context, attrs)
		{
			_gestureCoordinator = DroidInfrastructureServices.GestureCoordinator;
		}

		public Rect? ScrollableArea { get; set; }

		public event Action<float>? Scrolled;

		protected override void OnDraw(Canvas? canvas)
		{
			base.OnDraw(canvas);

			var viewBounds = new Rect();
			GetHitRect(viewBounds);

			// ScrollableArea is refreshed to the current hit rect on every draw.
			ScrollableArea = viewBounds;
		}

		protected override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();

			_scrollYGestureListener = new ScrollYGestureListener(_gestureCoordinator);
			_scrollYGestureListener.Scrolled += InvokeScrolled;

			SetOnTouchListener(_scrollYGestureListener);
		}

		private void InvokeScrolled(float delta)
		{
			Scrolled?.Invoke(delta);
		}

		public override bool OnInterceptTouchEvent(MotionEvent? ev)
		{
			if (ev == null)
				return false;

			// Any non-Move action or change in pointer count resets the streak. For example, a
			// one-finger Down followed by three Moves gives counts 0, 1, 2, 3, so the third Move
			// is the first to reach the threshold of 3.
			if (ev.Action != MotionEventActions.Move || _previousPointerCount != ev.PointerCount)
				_potentialScrollGesturesInARow = 0;
			else
				_potentialScrollGesturesInARow++;

			_previousPointerCount = ev.PointerCount;

			return ev.PointerCount switch
			{
				1 => ProcessOneFingerGesture(ev),
				2 => ProcessTwoFingerGesture(ev),
				_ => false
			};
		}

		private bool ProcessOneFingerGesture(MotionEvent ev)
		{
			switch (ev.Action)
			{
				// Lifting or cancelling ends the listener's one-finger claim with the coordinator
				// and lets the event pass to the children.
				case MotionEventActions.Up:
				case MotionEventActions.Cancel:
					_gestureCoordinator.StopOneFingerGesture(_scrollYGestureListener!);
					return false;
			}

			// A listener that already holds the two-finger capture skips the streak requirement.
			if (!_gestureCoordinator.IsCapturedForTwoFingerGesturesBy(_scrollYGestureListener!))
			{
				if (_potentialScrollGesturesInARow < MotionEventsInARowToStartScrolling)
					return false;
			}

			if (_gestureCoordinator.IsTwoFingerScrollOnDifferentControlsDetected)
				return false;

			if (!_gestureCoordinator.TryPerformOneFingerGesture(_scrollYGestureListener!))
				return false;

			if (ev == null || ev.PointerCount != 1 || ev.Action != MotionEventActions.Move)
				return false;

			var viewBounds = new Rect();
			GetHitRect(viewBounds);

			if (_touchableZoneFromRightSideWidth != null)
			{
				var x = ev.GetX();
				if (x < viewBounds.Right - _touchableZoneFromRightSideWidth)
					return false;
			}

			return true;
		}

		private bool ProcessTwoFingerGesture(MotionEvent ev)
		{
			// Events with fewer than two batched history samples are not intercepted.
			if (ev.HistorySize < 2)
				return false;

			if (!_gestureCoordinator.IsCapturedForTwoFingerGesturesBy(_scrollYGestureListener!))
			{
				if (_potentialScrollGesturesInARow < MotionEventsInARowToStartScrolling)
					return false;
			}

			// Pinching gestures are never claimed here. Other two-finger moves are claimed only
			// once the coordinator grants exclusive two-finger ownership.
			if (ChartGestureUtils.IsPinching(ev))
				return false;

			if (!_gestureCoordinator.IsFreeOrCapturedForTwoFingerGesturesBy(_scrollYGestureListener!))
				return false;

			if (!_gestureCoordinator.TryAcquireExclusiveTwoFingerGestures(_scrollYGestureListener!))
				return false;

			return true;
		}

		public void SetTouchableZoneWidthFromRightSide(float width)
		{
			_touchableZoneFromRightSideWidth = width;
		}

		protected override void OnDetachedFromWindow()
		{
			// Only the Scrolled subscription is removed. A new listener is created on the next
			// attach.
			if (_scrollYGestureListener != null)
				_scrollYGestureListener.Scrolled -= InvokeScrolled;

			base.OnDetachedFromWindow();
		}
	}
}
