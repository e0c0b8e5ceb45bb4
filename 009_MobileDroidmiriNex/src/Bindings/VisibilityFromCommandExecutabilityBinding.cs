/*
 * Shows or hides a view by its command's CanExecute. SetValueImpl swaps the command and its
 * can-execute subscription and calls Update at once. OnCanExecuteChanged calls Update again on
 * each notification. Dispose ends the subscription.
 */
using System;

using Android.Views;

using Core.Binding.Core;
using Core.Binding.WeakSubscription;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// The view is shown while the bound command can execute and gone otherwise.
/// </summary>
public sealed class VisibilityFromCommandExecutabilityBinding : AndroidTargetBinding<View, IMobileCommand>
{
	private IDisposable? _canExecuteSubscription;
	private IMobileCommand? _command;

	public VisibilityFromCommandExecutabilityBinding(View view) : base(view)
	{
	}

	protected override void SetValueImpl(View target, IMobileCommand? value)
	{
		_canExecuteSubscription?.Dispose();
		_command = value;
		_canExecuteSubscription = _command?.WeakSubscribe(OnCanExecuteChanged);
		Update(target);
	}

	private void OnCanExecuteChanged(object? sender, EventArgs e)
	{
		// A notification that arrives while Target is null is ignored.
		if (Target is { } view)
		{
			Update(view);
		}
	}

	private void Update(View view)
		=> view.Visibility = _command?.CanExecute() == true ? ViewStates.Visible : ViewStates.Gone;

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
