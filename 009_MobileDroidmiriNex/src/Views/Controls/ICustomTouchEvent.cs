using System;
using Android.Views;

namespace Mobile.Droid.miriNex.Views.Controls;

/// <summary>
/// A view that hands its raw touches out through its own event instead of View.Touch, so a
/// binding can watch them without taking the view's touch listener.
/// </summary>
public interface ICustomTouchEvent
{
	event EventHandler<View.TouchEventArgs> CustomTouch;
}
