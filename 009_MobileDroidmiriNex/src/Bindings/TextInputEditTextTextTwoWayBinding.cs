/*
 * Keeps a TextInputEditText's text and a string source in sync both ways: source values are
 * assigned to Text, and every AfterTextChanged, received through a weak subscription, reports the
 * current Text through FireValueChanged.
 */
using System;

using Android.Text;
using Android.Widget;

using Core.Binding;
using Core.Binding.WeakSubscription;

using Google.Android.Material.TextField;

namespace Mobile.Droid.miriNex.Bindings;

public sealed class TextInputEditTextTextTwoWayBinding : AndroidTargetBinding<TextInputEditText, string?>
{
	private IDisposable? _subscription;

	public TextInputEditTextTextTwoWayBinding(TextInputEditText target) : base(target)
	{
	}

	/// <summary>
	/// Android raises AfterTextChanged for programmatic changes too, so each value set here is also
	/// reported back.
	/// </summary>
	protected override void SetValueImpl(TextInputEditText target, string? toSet)
		=> target.Text = toSet;

	public override void SubscribeToEvents()
		=> _subscription = Target?.WeakSubscribe<TextView, AfterTextChangedEventArgs>(
			nameof(TextView.AfterTextChanged),
			EditTextOnAfterTextChanged);

	private void EditTextOnAfterTextChanged(object? sender, AfterTextChangedEventArgs e)
		=> FireValueChanged(Target?.Text);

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
