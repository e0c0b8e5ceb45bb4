/*
 * Drives only a view's Enabled state from a command. SetValueImpl swaps the command, re-subscribes
 * to its can-execute notifications and sets Enabled at once. OnCanExecuteChanged repeats that
 * check on each notification. A null command leaves the view disabled.
 */
using System;

using Android.Views;

using Core.Binding.Core;
using Core.Binding.WeakSubscription;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// The view is enabled while the bound command can execute; clicks are left to other bindings.
/// </summary>
public sealed class EnabilityFromCommandExecutabilityBinding : AndroidTargetBinding<View, IMobileCommand>
{
	private IDisposable? _canExecuteSubscription;
	private IMobileCommand? _command;

	public EnabilityFromCommandExecutabilityBinding(View view) : base(view)
	{
	}

	protected override void SetValueImpl(View target, IMobileCommand? value)
	{
		_canExecuteSubscription?.Dispose();
		_command = value;
		_canExecuteSubscription = _command?.WeakSubscribe(OnCanExecuteChanged);
		target.Enabled = _command?.CanExecute() ?? false;
	}

	private void OnCanExecuteChanged(object? sender, EventArgs e)
	{
		// Target may be null here, and then the notification is ignored.
		if (Target is { } view)
		{
			view.Enabled = _command?.CanExecute() ?? false;
		}
	}

	protected override void Dispose(bool isDisposing)
	{
		if (isDisposing)
		{
			_canExecuteSubscription?.Dispose();
			_canExecuteSubscription = null;
		}

		base.Dispose(isDisposing);
	}
}
