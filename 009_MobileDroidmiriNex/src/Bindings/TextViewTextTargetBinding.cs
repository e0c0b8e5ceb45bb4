using System;

using Android.Text;
using Android.Widget;

using Core.Binding.WeakSubscription;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// The text of a text view. In a two-way binding every edit goes back to the source; setting the
/// text the view already shows changes nothing, so the cursor of an edited field stays put.
/// </summary>
public sealed class TextViewTextTargetBinding : AndroidTargetBinding<TextView, string?>
{
	private IDisposable? _subscription;

	public TextViewTextTargetBinding(TextView target) : base(target)
	{
	}

	protected override void SetValueImpl(TextView target, string? value)
	{
		if (string.Equals(target.Text ?? string.Empty, value ?? string.Empty, StringComparison.Ordinal))
		{
			return;
		}

		target.Text = value;
	}

	public override void SubscribeToEvents()
		=> _subscription = Target?.WeakSubscribe<TextView, AfterTextChangedEventArgs>(
			nameof(TextView.AfterTextChanged),
			OnAfterTextChanged);

	private void OnAfterTextChanged(object? sender, AfterTextChangedEventArgs e)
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
