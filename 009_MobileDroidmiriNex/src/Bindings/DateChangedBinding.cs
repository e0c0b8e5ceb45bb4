/*
 * Keeps a DatePicker and a DateOnly in step both ways. SetValueImpl pushes a value into the
 * picker. SubscribeToEvents hooks DateChanged so the user's edits come back through
 * FireValueChanged. The month base is converted in each direction.
 */
using System;

using Android.Widget;

using Core.Binding.Bindings;
using Core.Binding.WeakSubscription;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// The date of a date picker, both ways. Android counts months from 0, DateOnly from 1.
/// </summary>
public sealed class DateChangedBinding : AndroidTargetBinding<DatePicker, DateOnly>
{
	private IDisposable? _subscription;

	public DateChangedBinding(DatePicker target) : base(target)
	{
	}

	public override BindingMode DefaultMode => BindingMode.TwoWay;

	protected override void SetValueImpl(DatePicker target, DateOnly value)
	{
		// UpdateDate is skipped when the picker already shows the date, so an unchanged date is
		// never pushed again. For example, DateOnly month 3 matches picker month 2.
		if (target.Year == value.Year && target.Month == value.Month - 1 && target.DayOfMonth == value.Day)
		{
			return;
		}

		target.UpdateDate(value.Year, value.Month - 1, value.Day);
	}

	public override void SubscribeToEvents()
		=> _subscription = Target?.WeakSubscribe<DatePicker, DatePicker.DateChangedEventArgs>(nameof(DatePicker.DateChanged), OnDateChanged);

	private void OnDateChanged(object? sender, DatePicker.DateChangedEventArgs e)
		=> FireValueChanged(new DateOnly(e.Year, e.MonthOfYear + 1, e.DayOfMonth));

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
