using System;
using Android.Views;

namespace Mobile.Droid.miriNex.Views.Chart.AutoScale;

/// <summary>
/// Gesture listener that relays a confirmed single tap (one that did not become a double tap) to
/// an action.
/// </summary>
public sealed class SingleTapRelayListener : GestureDetector.SimpleOnGestureListener
{
	private readonly Action _onSingleTap;

	public SingleTapRelayListener(Action onSingleTap)
	{
		_onSingleTap = onSingleTap;
	}

	public override bool OnDown(MotionEvent e) => true;

	public override bool OnSingleTapConfirmed(MotionEvent e)
	{
		_onSingleTap?.Invoke();
		return true;
	}
}
