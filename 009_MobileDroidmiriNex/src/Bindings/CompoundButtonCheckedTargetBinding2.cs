using System;

using Android.Widget;

using Core.Binding.Bindings;
using Core.Binding.WeakSubscription;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// Checked state of a check box, switch or radio button. A value from the source checks or
/// unchecks the button; a change made on the button is reported back, so the binding is two-way
/// by default.
/// </summary>
public sealed class CompoundButtonCheckedTargetBinding2<TCompoundButton> : AndroidTargetBinding<TCompoundButton, bool>
	where TCompoundButton : CompoundButton
{
	private IDisposable? _subscription;

	public CompoundButtonCheckedTargetBinding2(TCompoundButton target) : base(target)
	{
	}

	public override BindingMode DefaultMode => BindingMode.TwoWay;

	protected override void SetValueImpl(TCompoundButton target, bool value)
	{
		if (target.Checked != value)
		{
			target.Checked = value;
		}
	}

	public override void SubscribeToEvents()
		=> _subscription = Target?.WeakSubscribe<CompoundButton, CompoundButton.CheckedChangeEventArgs>(
			nameof(CompoundButton.CheckedChange),
			OnCheckedChange);

	private void OnCheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
		=> FireValueChanged(e.IsChecked);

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
