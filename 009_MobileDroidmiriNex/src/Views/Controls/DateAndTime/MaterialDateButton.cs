/*
 * A FrameLayout control that shows a date or time in a Material text field and opens the matching
 * picker when the field, its end icon or its error icon is tapped. Mode picks both the icon and
 * which picker opens. A successful pick stores the value in Date or TimeOfDay and raises the
 * matching change event. The displayed text is set from outside through SetDateText, and a pick
 * does not update it.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Tools.Extensions;
using Google.Android.Material.TextField;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;


namespace Mobile.Droid.miriNex.Views.Controls.DateAndTime
{
    /// <summary>
    /// The Register name lets layouts refer to this class by that Java name.
    /// </summary>
    [Register("mirinex.MaterialDateButton")]
    public sealed class MaterialDateButton : FrameLayout, IEnableControl, View.IOnClickListener
    {
        private DateTime? _date;

        private string _dialogTitle;

        private DateTimeSelectionKind _mode;

        private TimeSpan? _timeOfDay;

        /// <summary>
        /// Child views are looked up on every access rather than cached.
        /// </summary>
        private TextInputEditText TextInputEditText => FindViewById<TextInputEditText>(Resource.Id.textinput_edittext);

        private TextInputLayout TextInputLayout => FindViewById<TextInputLayout>(Resource.Id.textinputlayout);

        public MaterialDateButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflating with attachToRoot true puts the layout's views inside this FrameLayout,
            // which the lookups above depend on.
            LayoutInflater.From(context).Inflate(Resource.Layout.date_button_layout, this, true);

            TextInputLayout.SetEndIconOnClickListener(this);

            TextInputLayout.SetErrorIconOnClickListener(this);

            // The edit text's own Click event reaches the same handler as the icon listeners.
            TextInputEditText.Click += OnClick;
        }


        public DateTimeSelectionKind Mode
        {
            get => _mode;
            set
            {
                _mode = value;

                // Any mode other than Time shows the date arrow icon.
                var isTimeMode = value == DateTimeSelectionKind.Time;

                TextInputLayout.EndIconDrawable = SetImage(
                    isTimeMode
                        ? Resource.Drawable.time_picker_arrow_right
                        : Resource.Drawable.date_picker_arrow_down);
            }
        }

        public DateTime? Date
        {
            get => _date;
            set
            {
                // Equal values return early, so DateChanged is raised only on a real change;
                // TimeOfDay has no such check and raises its event on every set.
                if (_date == value)
                    return;

                _date = value;

                DateChanged.Raise(null);
            }
        }

        public TimeSpan? TimeOfDay
        {
            get => _timeOfDay;
            set
            {
                _timeOfDay = value;
                TimeOfDayChanged.Raise(null);
            }
        }


        public string Error
        {
            get => TextInputLayout.Error;
            // Blank or whitespace text becomes null, which clears the error.
            set => TextInputLayout.Error = string.IsNullOrWhiteSpace(value) ? null : value;
        }

        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;

                if (TextInputLayout != null)
                {
                    // A disabled control is drawn at 40% opacity.
                    TextInputLayout.Alpha = value ? 1f : 0.4f;
                    TextInputLayout.Enabled = value;
                }

                if (TextInputEditText != null)
                {
                    TextInputEditText.Alpha = value ? 1f : 0.4f;
                    TextInputEditText.Enabled = value;
                }
            }
        }

        public event EventHandler DateChanged;

        public event EventHandler TimeOfDayChanged;

        public void OnClick(View b) => HandleClick();

        private void OnClick(object b, EventArgs __) => HandleClick();

        /// <summary>
        /// Declared async void because it is started from click handlers. Selected is set to true
        /// before a picker opens. Date mode opens the date picker seeded with Date or the current
        /// time, and every other mode opens the time picker seeded with TimeOfDay or 00:00. A
        /// Cancel result leaves the value unchanged.
        /// </summary>
        private async void HandleClick()
        {
            Selected = true;

            // No picker opens without a context or while the control is disabled.
            if (Context == null || !Enabled)
                return;

            // Uses the localized Date string when SetDialogTitle was never called, in time mode as
            // well.
            var title = _dialogTitle ?? Mobile.LocalizedStrings.MobileStrings.Date;

            if (Mode == DateTimeSelectionKind.Date)
            {
                var now = DateTime.Now;

                try
                {
                    var result = await DateTimePickers.ShowDateAsync(title, Date ?? now);

                    if (result.IsSuccess)
                        Date = result.Value;
                }
                catch (OperationCanceledException)
                {
                }
            }
            else
                try
                {
                    var result = await DateTimePickers.ShowTimeAsync(title, TimeOfDay ?? TimeSpan.Zero);

                    if (result.IsSuccess)
                        TimeOfDay = result.Value;
                }
                catch (OperationCanceledException)
                {
                }


            Selected = false;
        }

        private Drawable SetImage(int id)
        {
            var context = Context;

            // Returns null when there is no context or no resources.
            return context == null ? null : context.Resources?.GetDrawable(id, context.Theme);
        }

        public void SetHint(string value) => TextInputLayout.Hint = value;

        public void SetDateText(string value) => TextInputEditText.Text = value;

        public void SetDialogTitle(string value) => _dialogTitle = value;
    }
}
