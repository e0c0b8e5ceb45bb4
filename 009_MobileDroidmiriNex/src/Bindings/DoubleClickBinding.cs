/*
 * Turns a pair of clicks into one command run. OnClick stamps a first click with
 * Environment.TickCount64 in _lastClickTicks. A second click within
 * ViewConfiguration.DoubleTapTimeout runs the command and resets the stamp. SetValueImpl only
 * stores the command.
 */
using System;

using Android.Views;

using Core.Binding.Core;
using Core.Binding.WeakSubscription;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// Two clicks within the system's double-tap time run the bound command once.
/// </summary>
public sealed class DoubleClickBinding : AndroidTargetBinding<View, IMobileCommand>
{
	private IDisposable? _clickSubscription;
	private IMobileCommand? _command;
	private long _lastClickTicks;

	public DoubleClickBinding(View view) : base(view)
	{
		_clickSubscription = view.WeakSubscribe(nameof(View.Click), OnClick);
	}

	private void OnClick(object? sender, EventArgs args)
	{
		var now = Environment.TickCount64;
		// Zero means no first click is pending. Example with a 300 ms timeout: clicks at 1000 and
		// 1250 run the command. A third click at 1400 starts a new pair, because the stamp was
		// reset.
		if (_lastClickTicks != 0 && now - _lastClickTicks <= ViewConfiguration.DoubleTapTimeout)
		{
			_lastClickTicks = 0;
			if (_command != null && _command.CanExecute())
			{
				_command.Execute();
			}

			return;
		}

		_lastClickTicks = now;
	}

	protected override void SetValueImpl(View target, IMobileCommand? value) => _command = value;

	protected override void Dispose(bool isDisposing)
	{
		if (isDisposing)
		{
			_clickSubscription?.Dispose();
			_clickSubscription = null;
		}

		base.Dispose(isDisposing);
	}
}
