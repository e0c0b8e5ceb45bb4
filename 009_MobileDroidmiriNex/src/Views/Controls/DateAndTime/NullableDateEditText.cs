/*
 * A date field that cannot be typed into: tapping its text box opens a date picker. The picker
 * starts at Date, or at DefaultDateTimeForPicker when Date is null. A successful pick is written
 * back to Date, which raises DateChanged only when the calendar date differs.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding;
using Core.Binding.Attributes;
using Core.Tools.Extensions;
using Google.Android.Material.TimePicker;

namespace Mobile.Droid.miriNex.Views.Controls.DateAndTime;

[Register("mirinex.NullableDateEditText")]
public sealed class NullableDateEditText : DecoratedEditText
{
    private DateTime? _dateTime;
    private DateTime _defaultDateTimeFoPicker;

    public NullableDateEditText(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
        // Without a cursor or focus, no soft keyboard opens, and the click handler is the only way
        // to change the value.
        EditText.SetCursorVisible(false);
        EditText.Focusable = false;
        EditText.FocusableInTouchMode = false;
    }
    public NullableDateEditText(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public string DialogTitle { get; set; }

    public event EventHandler DateChanged;

    public DateTime? Date
    {
        get => _dateTime;
        set
        {
            // Only calendar dates are compared, with null read as default(DateTime). Changing just
            // the time of day keeps the old value and raises nothing.
            if (_dateTime.GetValueOrDefault().Date == value.GetValueOrDefault().Date)
                return;

            _dateTime = value;
            DateChanged.Raise(this);
        }
    }
    public event EventHandler DefaultDateTimeFoPickerChanged;

    public DateTime DefaultDateTimeForPicker
    {
        get => _defaultDateTimeFoPicker;
        set
        {
            // Unlike Date, this compares the full value, including the time of day.
            if (_defaultDateTimeFoPicker == value)
                return;
            _defaultDateTimeFoPicker = value;
            DefaultDateTimeFoPickerChanged.Raise(this);
        }
    }


    protected override void OnAttachedToWindow()
    {
        base.OnAttachedToWindow();

        EditText.Click += OnClick;
    }

    protected override void OnDetachedFromWindow()
    {
        EditText.Click -= OnClick;

        base.OnDetachedFromWindow();
    }

    /// <summary>
    /// Async void, so the control stays responsive while the picker is open. A cancelled picker
    /// leaves Date unchanged.
    /// </summary>
    private async void OnClick(object? sender, EventArgs e)
    {
        var result = await DateTimePickers.ShowDateAsync(DialogTitle, Date ?? DefaultDateTimeForPicker);
        if (result.IsSuccess)
            Date = result.Value;
    }
}
