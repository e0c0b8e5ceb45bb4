/*
 * Binds a TimePicker to a TimeOnly both ways: source values set Hour and Minute, and TimeChanged,
 * subscribed weakly, reports the picked time back.
 */
using System;

using Android.Widget;

using Core.Binding;
using Core.Binding.WeakSubscription;

namespace Mobile.Droid.miriNex.Bindings;

public sealed class TimeChangedBinding : AndroidTargetBinding<TimePicker, TimeOnly>
{
	private IDisposable? _subscription;

	public TimeChangedBinding(TimePicker target) : base(target)
	{
	}

	public override void SubscribeToEvents()
		=> _subscription = Target?.WeakSubscribe<TimePicker, TimePicker.TimeChangedEventArgs>(
			nameof(Target.TimeChanged),
			TimePickerOnTimeChanged);

	private void TimePickerOnTimeChanged(object? sender, TimePicker.TimeChangedEventArgs e)
	{
		// Seconds are always zero; for example, hour 14 and minute 5 give 14:05:00.
		var result = new TimeOnly(e.HourOfDay, e.Minute);
		FireValueChanged(result);
	}

	protected override void SetValueImpl(TimePicker target, TimeOnly value)
	{
		// Any seconds in the source value are dropped.
		target.Hour = value.Hour;
		target.Minute = value.Minute;
	}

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
