/*
 * Runs a command on a view's long press. The constructor hooks LongClick once and SetValueImpl
 * only stores the command. OnLongClick marks the press handled only when the command could execute
 * and ran.
 */
using System;

using Android.Views;

using Core.Binding.Core;
using Core.Binding.WeakSubscription;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// A long press runs the bound command; it is consumed only when the command ran.
/// </summary>
public sealed class ViewLongClickBinding : AndroidTargetBinding<View, IMobileCommand>
{
	private IMobileCommand? _command;
	private IDisposable? _longClickSubscription;

	public ViewLongClickBinding(View view) : base(view)
	{
		_longClickSubscription = view.WeakSubscribe<View, View.LongClickEventArgs>(nameof(View.LongClick), OnLongClick);
	}

	private void OnLongClick(object? sender, View.LongClickEventArgs e)
	{
		if (_command == null || !_command.CanExecute())
		{
			// Handled false leaves the long press unconsumed, as if no listener had acted on it.
			e.Handled = false;
			return;
		}

		_command.Execute();
		e.Handled = true;
	}

	protected override void SetValueImpl(View target, IMobileCommand? value) => _command = value;

	protected override void Dispose(bool isDisposing)
	{
		if (isDisposing)
		{
			_longClickSubscription?.Dispose();
			_longClickSubscription = null;
		}

		base.Dispose(isDisposing);
	}
}
