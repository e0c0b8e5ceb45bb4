/*
 * Hides the soft keyboard when a view that does not have focus is touched.
 */
using System;
using Android.Views;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Views.Controls;

public class HideKeyboardIfControlNotFocusedBehavior : IDisposable
{
	private View _view;

	public HideKeyboardIfControlNotFocusedBehavior(View view)
	{
		_view = view;
		_view.Touch += ViewOnTouch;
	}

	private void ViewOnTouch(object sender, View.TouchEventArgs e)
	{
		if (!_view.IsFocused)
		{
			_view.HideKeyboard();
		}

		// The touch is left unhandled, so the view's normal touch handling still runs.
		e.Handled = false;
	}

	public void Dispose()
	{
		_view.Touch -= ViewOnTouch;
		_view = null;
	}
}
