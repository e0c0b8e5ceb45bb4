/*
 * Binds a command to a view. The constructor hooks the view's Click event once for the binding's
 * whole life. SetValueImpl swaps the command and re-hooks its can-execute notifications. Each
 * notification, and each new command, recomputes the view's Enabled state. Dispose releases both
 * subscriptions.
 */
using System;

using Android.Views;

using Core.Binding.Core;
using Core.Binding.WeakSubscription;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// A click runs the bound command, and the view is enabled exactly while the command can execute.
/// </summary>
public sealed class ClickAndEnabilityBinding : AndroidTargetBinding<View, IMobileCommand>
{
	private IDisposable? _canExecuteSubscription;
	private IDisposable? _clickSubscription;
	private IMobileCommand? _command;

	public ClickAndEnabilityBinding(View view) : base(view)
	{
		_clickSubscription = view.WeakSubscribe(nameof(View.Click), OnClick);
	}

	private void OnClick(object? sender, EventArgs args)
	{
		// The command is checked again on click because its state can change after Enabled was
		// last set. With no command, a click does nothing.
		if (_command == null || !_command.CanExecute())
		{
			return;
		}

		_command.Execute();
	}

	protected override void SetValueImpl(View target, IMobileCommand? value)
	{
		// The old command's subscription is ended before _command is replaced, so a replaced
		// command no longer sets this view's Enabled state.
		_canExecuteSubscription?.Dispose();
		_canExecuteSubscription = null;

		_command = value;

		if (_command != null)
		{
			_canExecuteSubscription = _command.WeakSubscribe(OnCanExecuteChanged);
		}

		UpdateEnabled();
	}

	private void OnCanExecuteChanged(object? sender, EventArgs e) => UpdateEnabled();

	private void UpdateEnabled()
	{
		if (Target is { } view)
		{
			view.Enabled = _command?.CanExecute() ?? false;
		}
	}

	protected override void Dispose(bool isDisposing)
	{
		if (isDisposing)
		{
			_clickSubscription?.Dispose();
			_clickSubscription = null;
			_canExecuteSubscription?.Dispose();
			_canExecuteSubscription = null;
		}

		base.Dispose(isDisposing);
	}
}
