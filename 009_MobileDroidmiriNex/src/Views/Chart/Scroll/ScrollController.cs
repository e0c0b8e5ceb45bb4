/*
 * Turns touches on a panel's grid area into horizontal chart scrolling. A GestureDetector reports
 * drags and flings to the nested Listener. A drag moves the view port at once through ScrollBy. A
 * fling stores a velocity, and the controller registers itself as a Choreographer frame callback
 * that scrolls a little and slows down on each frame. Touching down stops a running fling. When
 * the view port cannot move, the grid area's edge glow is pulled instead. Lifting the finger
 * releases the glow and the one-finger gesture claim.
 */
using System;
using Android.Views;
using Mobile.Droid.Infrastructure;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.Droid.miriNex.Views.Chart.Scroll
{
	/// <summary>
	/// Scrolls the chart horizontally when one finger drags over a panel's grid area, and keeps it
	/// moving after a fling, slowing down frame by frame. A drag past the end of the data pulls the
	/// grid area's edge glow instead.
	/// </summary>
	public class ScrollController : Java.Lang.Object, Choreographer.IFrameCallback
	{
		/// <summary>
		/// On each frame the velocity is multiplied by this factor. Example: 3000 px/s falls below
		/// MinFlingVelocity after about 56 frames.
		/// </summary>
		private const float FlingFrictionPerFrame = 0.92f;
		private const float MinFlingVelocity = 30;
		/// <summary>
		/// Each frame is assumed to last 1/60 s. The real frameTimeNanos is not used.
		/// </summary>
		private const double FrameSeconds = 1 / 60d;
		private readonly IGridArea _gridArea;
		private readonly IPanelViewModel _panelViewModel;
		private readonly Choreographer _choreographer;
		private readonly GestureDetector _gestureDetector;
		private float _flingVelocity;

		public ScrollController(IGridArea gridArea, IPanelViewModel panelViewModel, Choreographer choreographer)
		{
			_gridArea = gridArea;
			_panelViewModel = panelViewModel;
			_choreographer = choreographer;
			_gestureDetector = new GestureDetector(gridArea.Context, new Listener(this));

			_gridArea.Touch += OnTouch;
		}

		private void OnTouch(object? sender, View.TouchEventArgs e)
		{
			var motionEvent = e.Event;
			if (motionEvent == null)
			{
				return;
			}

			// A new touch stops any fling before the detector sees the event, so a finger that
			// lands on a moving chart holds it in place.
			if (motionEvent.Action == MotionEventActions.Down)
			{
				StopFling();
			}

			// The listener's OnDown returns true, so the Down event is marked handled and the rest
			// of the gesture keeps arriving here.
			e.Handled = _gestureDetector.OnTouchEvent(motionEvent);

			// When the gesture ends, the one-finger claim is released for other gestures. The glow
			// is released, and the invalidate lets it draw its fade back.
			if (motionEvent.Action is MotionEventActions.Up or MotionEventActions.Cancel)
			{
				DroidInfrastructureServices.GestureCoordinator.StopOneFingerGesture(this);
				_gridArea.EdgeEffect.OnRelease();
				_gridArea.Invalidate();
			}
		}

		/// <summary>
		/// Moves the visible range by the given pixels (positive shows later bars); false when the
		/// view port could not move.
		/// </summary>
		private bool ScrollBy(double pixels)
		{
			var chartContext = _panelViewModel.ChartContext;
			double totalBarWidth = chartContext.ZoomParameters.TotalBarWidthPixels;
			if (totalBarWidth <= 0)
			{
				return false;
			}

			ChartXCoordinate current = chartContext.ViewPort.XCoordinate;
			// The current position is turned into absolute pixels, moved, and then split back into
			// a bar index and an offset. Example: bar width 10, index 5, offset 3 and 14 px give
			// 67, so index 6 with offset 7. For -60 px the total is -7, which floors to index -1
			// with offset 3.
			double position = current.Index * totalBarWidth + current.OffsetPixels + pixels;
			int index = (int)Math.Floor(position / totalBarWidth);
			var desired = new ChartXCoordinate(index, position - index * totalBarWidth);

			bool moved = _panelViewModel.ViewPortController.UpdatePosition(desired, CoercionMode.Default);
			// UpdatePosition can refuse the move, for example at the end of the data. The unmoved
			// distance, as a fraction of the view's width, then pulls the edge glow. A zero width
			// skips the pull to avoid dividing by zero.
			if (!moved && ((IViewWithSize)_gridArea).Width > 0)
			{
				_gridArea.EdgeEffect.OnPull((float)(pixels / ((IViewWithSize)_gridArea).Width));
				_gridArea.Invalidate();
			}

			return moved;
		}

		private void StartFling(float velocityX)
		{
			// The velocity is negated to match the sign of the scroll distances. With this sign a
			// finger moving left gives a positive value, which shows later bars.
			_flingVelocity = -velocityX;
			_panelViewModel.ChartContext.FlingEffect.RaiseFlingStarted(0);
			_choreographer.PostFrameCallback(this);
		}

		private void StopFling()
		{
			// With zero velocity no fling is running. The early return keeps RaiseFlingFinished
			// from firing without a matching start.
			if (_flingVelocity == 0)
			{
				return;
			}

			_flingVelocity = 0;
			_choreographer.RemoveFrameCallback(this);
			_panelViewModel.ChartContext.FlingEffect.RaiseFlingFinished();
		}

		public void DoFrame(long frameTimeNanos)
		{
			if (_flingVelocity == 0)
			{
				return;
			}

			// On each frame the chart moves by one frame's share of the velocity. Example: 3000
			// px/s moves it 50 px.
			bool moved = ScrollBy(_flingVelocity * FrameSeconds);
			_flingVelocity *= FlingFrictionPerFrame;

			// The fling ends when the chart hits its limit or when the motion becomes too slow to
			// see. Otherwise the callback registers itself again for the next frame.
			if (!moved || Math.Abs(_flingVelocity) < MinFlingVelocity)
			{
				StopFling();
				return;
			}

			_choreographer.PostFrameCallback(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Stopping the fling removes this object from the Choreographer before the touch
				// handler and the detector are released.
				StopFling();
				_gridArea.Touch -= OnTouch;
				_gestureDetector.Dispose();
			}

			base.Dispose(disposing);
		}

		private sealed class Listener : GestureDetector.SimpleOnGestureListener
		{
			private readonly ScrollController _owner;

			public Listener(ScrollController owner)
			{
				_owner = owner;
			}

			public override bool OnDown(MotionEvent e) => true;

			public override bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
			{
				// Multi-finger drags and mostly vertical drags are left to other handlers. So is
				// any drag while another owner holds the one-finger gesture.
				if (e2.PointerCount != 1 || Math.Abs(distanceX) < Math.Abs(distanceY)
					|| !DroidInfrastructureServices.GestureCoordinator.TryPerformOneFingerGesture(_owner))
				{
					return false;
				}

				// distanceX is the previous x minus the current x, so a drag to the left scrolls
				// toward later bars.
				_owner.ScrollBy(distanceX);
				return true;
			}

			public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
			{
				// Mostly vertical flings are ignored, like mostly vertical drags.
				if (Math.Abs(velocityX) < Math.Abs(velocityY))
				{
					return false;
				}

				_owner.StartFling(velocityX);
				return true;
			}
		}
	}
}
