using Android.Views;

namespace Mobile.Droid.miriNex.Views.Chart
{
	/// <summary>
	/// Tells gestures on the chart apart from the samples of a touch event.
	/// </summary>
	public static class ChartGestureUtils
	{
		/// <summary>
		/// True when two fingers move towards or away from each other: from the oldest sample of the
		/// batch to now their moves point in opposite directions. Two fingers dragged side by side
		/// (a two-finger scroll) are not a pinch.
		/// </summary>
		public static bool IsPinching(MotionEvent motionEvent)
		{
			if (motionEvent.PointerCount < 2 || motionEvent.HistorySize < 1)
				return false;

			var dx0 = motionEvent.GetX(0) - motionEvent.GetHistoricalX(0, 0);
			var dy0 = motionEvent.GetY(0) - motionEvent.GetHistoricalY(0, 0);
			var dx1 = motionEvent.GetX(1) - motionEvent.GetHistoricalX(1, 0);
			var dy1 = motionEvent.GetY(1) - motionEvent.GetHistoricalY(1, 0);

			return dx0 * dx1 + dy0 * dy1 < 0;
		}
	}
}
