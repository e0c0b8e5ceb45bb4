/*
 * Turns single taps on a view into execution of a bound command and keeps the view's Enabled in
 * step with that command's CanExecute. Raw touches arrive through ICustomTouchEvent.CustomTouch
 * when the view offers it, otherwise through View.Touch, and are fed to a gesture detector whose
 * listener calls OnSingleTap. Each new command replaces the weak CanExecuteChanged subscription
 * and refreshes Enabled.
 */
using System;

using Android.Content;

using Android.Views;

using Core.Binding;
using Core.Binding.Core;
using Core.Binding.WeakSubscription;
using Core.Tools.Extensions;
using Core.Tools.System;

using Mobile.Droid.miriNex.Views.Chart.AutoScale;
using Mobile.Droid.miriNex.Views.Controls;

namespace Mobile.Droid.miriNex.Bindings;

public class SingleClickAndEnabilityBinding : AndroidTargetBinding<View, IMobileCommand>
{
	private readonly GestureDetectorForDoubleClickBindingWithLogs _gestureDetector;
	private readonly View _view;
	private IDisposable? _canExecuteSubscription;
	private IMobileCommand? _command;

	public SingleClickAndEnabilityBinding(View view) : base(view)
	{
		_view = view;

		if (_view is ICustomTouchEvent customTouch)
		{
			customTouch.CustomTouch += OnTouch;
		}
		else
		{
			_view.Touch += OnTouch;
		}

		var listener = new SingleTapRelayListener(OnSingleTap);
		_gestureDetector = new GestureDetectorForDoubleClickBindingWithLogs(_view.Context.NotNull(), listener);
	}

	private void OnTouch(object? sender, View.TouchEventArgs e)
	{
		if (!_gestureDetector.IsDisposed)
		{
			// Touches that arrive after the detector has been disposed are dropped.
			_ = _gestureDetector.OnTouchEvent(e.Event);
		}
	}

	protected override void SetValueImpl(View target, IMobileCommand? value)
	{
		// The old subscription is dropped first, so a replaced command can no longer toggle
		// Enabled.
		_canExecuteSubscription?.Dispose();
		_canExecuteSubscription = null;
		_command = value;

		if (_command != null)
		{
			_canExecuteSubscription = _command.WeakSubscribe(OnCanExecuteChanged);
		}

		RefreshEnabledState();
	}

	private void RefreshEnabledState()
	{
		if (Target is not { } target)
		{
			return;
		}

		// With no command bound, the view stays disabled.
		var isEnabled = false;
		if (_command != null)
		{
			isEnabled = _command.CanExecute();
		}

		target.Enabled = isEnabled;
	}

	private void OnCanExecuteChanged(object? sender, EventArgs e)
		=> RefreshEnabledState();

	private void OnSingleTap()
	{
		_command?.Execute();
	}

	protected override void Dispose(bool isDisposing)
	{
		if (isDisposing)
		{
			// Unsubscribes from the same event that the constructor chose.
			if (_view is ICustomTouchEvent customTouch)
			{
				customTouch.CustomTouch -= OnTouch;
			}
			else
			{
				_view.Touch -= OnTouch;
			}

			_ = _gestureDetector.DisposeFromOurCode();
			_canExecuteSubscription?.Dispose();
			_canExecuteSubscription = null;
		}

		base.Dispose(isDisposing);
	}
}
