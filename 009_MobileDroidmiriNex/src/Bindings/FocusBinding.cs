using System;

using Android.Views;

using Core.Binding.Core;
using Core.Binding.WeakSubscription;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// Runs the bound command when the view gains the focus, or, for a lost-focus binding, when it
/// loses it.
/// </summary>
public sealed class FocusBinding : AndroidTargetBinding<View, IMobileCommand>
{
	private readonly bool _onGotFocus;
	private IMobileCommand? _command;
	private IDisposable? _focusSubscription;

	public FocusBinding(View view, bool onGotFocus) : base(view)
	{
		_onGotFocus = onGotFocus;
		_focusSubscription = view.WeakSubscribe<View, View.FocusChangeEventArgs>(nameof(View.FocusChange), OnFocusChange);
	}

	private void OnFocusChange(object? sender, View.FocusChangeEventArgs e)
	{
		if (e.HasFocus != _onGotFocus || _command == null || !_command.CanExecute())
		{
			return;
		}

		_command.Execute();
	}

	protected override void SetValueImpl(View target, IMobileCommand? value) => _command = value;

	protected override void Dispose(bool isDisposing)
	{
		if (isDisposing)
		{
			_focusSubscription?.Dispose();
			_focusSubscription = null;
		}

		base.Dispose(isDisposing);
	}
}
