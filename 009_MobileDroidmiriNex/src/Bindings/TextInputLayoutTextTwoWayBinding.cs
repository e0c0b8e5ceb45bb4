/*
 * Syncs the text of a TextInputLayout's inner EditText with a string source, using a binding mode
 * chosen by the caller and exposed as DefaultMode. Source values are written into EditText.Text,
 * and AfterTextChanged, subscribed weakly, reports the current text back.
 */
using System;

using Android.Text;
using Android.Widget;

using Core.Binding;
using Core.Binding.Bindings;
using Core.Binding.WeakSubscription;

using Google.Android.Material.TextField;

namespace Mobile.Droid.miriNex.Bindings;

public class TextInputLayoutTextTwoWayBinding : AndroidTargetBinding<TextInputLayout, string?>
{
	private IDisposable? _subscription;

	public TextInputLayoutTextTwoWayBinding(TextInputLayout target, BindingMode bindMode) : base(target)
		=> DefaultMode = bindMode;

	public override BindingMode DefaultMode { get; }

	protected override void SetValueImpl(TextInputLayout target, string? toSet)
		=> target.EditText!.Text = toSet;

	public override void SubscribeToEvents()
	{
		if (Target?.EditText is not { } editText)
		{
			return;
		}

		_subscription = editText.WeakSubscribe<TextView, AfterTextChangedEventArgs>(
			nameof(TextView.AfterTextChanged),
			EditTextOnAfterTextChanged);
	}

	private void EditTextOnAfterTextChanged(object? sender, AfterTextChangedEventArgs e)
		=> FireValueChanged(Target?.EditText?.Text);

	protected override void Dispose(bool isDisposing)
	{
		if (isDisposing)
		{
			_subscription?.Dispose();
			_subscription = null;
		}

		base.Dispose(isDisposing);
	}
}
