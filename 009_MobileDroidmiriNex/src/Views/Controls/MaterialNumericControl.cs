/*
 * Keeps a nullable decimal in sync with a Material text field. Setting Value writes the number
 * with a fixed number of decimal places and raises ValueChanged. Typing parses the text back into
 * the stored value without rewriting the text. A length filter and a decimal filter are rebuilt
 * whenever MaxDigitsAfterDot changes and again on attach, then cleared and disposed on detach.
 * Focus handling clears a zero value when the field is entered and reformats the text when it is
 * left.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;
using Core.Tools.Extensions;
using Mobile.Domain.Extensions;
using TextView = Android.Widget.TextView;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.MaterialNumericControl")]
    public sealed class MaterialNumericControl : FrameLayout, IEnableControl
    {
        public MaterialNumericControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.holder_unfilled_numeric_field, this, true);
            _textInputLayout = FindViewById<TextInputLayout>(Resource.Id.textInputLayout);
            _textInputEditText = FindViewById<TextInputEditText>(Resource.Id.textInputEditText);
            // Decimal number input with no signed flag, so the keyboard offers no minus key.
            _textInputEditText.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
            _textInputEditText.TextDirection = TextDirection.Ltr;
            UpdateFiltersAndFormatting();
        }

        public decimal? Value
        {
            get => _decimalValue;
            set
            {
                // Skipping equal values avoids needless text rewrites and events; it also lets
                // UpdateFiltersAndFormatting assign Value back to itself without effect.
                if (_decimalValue == value)
                {
                    return;
                }

                _decimalValue = value;
                // While attached, this text assignment also fires OnTextChanged, which reparses
                // the formatted text into _decimalValue.
                UpdateVisibleText();
                ValueChanged.Raise(this);
            }
        }

        public string? Error { get => _textInputLayout.NotNull().Error; set => _textInputLayout.Error = value; }

        public bool ErrorEnabled { get => _textInputLayout.ErrorEnabled; set => _textInputLayout.ErrorEnabled = value; }

        public int MaxDigitsAfterDot
        {
            get => _maxDigitsAfterDot;
            set
            {
                // Accepts 0 through 27 inclusive; anything else throws before any state changes.
                if (value < 0 || value > 27)
                {
                    throw new ArgumentException(
                        "Value of Max digits after dot property must be greater or equal to zero and less then 27");
                }

                _maxDigitsAfterDot = value;
                UpdateFiltersAndFormatting();
                // An empty field stays empty; only an existing value is reformatted with the new
                // digit count.
                if (Value.HasValue)
                {
                    UpdateVisibleText();
                }
            }
        }

        public string? Hint { get => _textInputLayout.NotNull().Hint; set { _textInputLayout.HintEnabled = true; _textInputLayout.Hint = value; } }

        public override bool Enabled { get => base.Enabled; set { base.Enabled = value; _textInputLayout.Enabled = value; } }

        public void AlignToEnd()
        {
            _textInputEditText.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
        }

        private void OnDecoratedEditTextFocusChanged(object? sender, FocusChangeEventArgs focusChangeEventArgs)
        {
            if (focusChangeEventArgs.HasFocus)
            {
                // A null or zero value is cleared so the user types a fresh number instead of
                // editing "0.00"; the emptiness check avoids firing TextChanged when the field is
                // already blank.
                if (Value.GetValueOrDefault() == 0 && _textInputEditText.Text != string.Empty)
                {
                    _textInputEditText.Text = string.Empty;
                }

                return;
            }

            // On leaving the field the text is normalised, e.g. "1.5" with two digits becomes
            // "1.50".
            UpdateVisibleText();
        }

        private void UpdateVisibleText()
        {
            // A null Value is shown as zero; with 3 digits, 1.5 is shown as "1.500" using the
            // current culture's separator.
            _textInputEditText.Text = Value.GetValueOrDefault().ToString("F" + _maxDigitsAfterDot);
        }

        private void UpdateFiltersAndFormatting()
        {
            // The old filter objects are disposed before being replaced. The new set caps input at
            // 27 characters and limits decimals to the current digit count.
            _lengthInputFilter.Dispose();
            _lengthInputFilter = new InputFilterLengthFilter(27);
            _valueInputFilter.Dispose();
            _valueInputFilter = new DecimalInputFilter(_maxDigitsAfterDot);
            _textInputEditText.SetFilters(new IInputFilter[] { _lengthInputFilter, _valueInputFilter });

            // Trims a stored value to the new digit count; if that changes it, the Value setter
            // redraws the text and raises ValueChanged. Null stays null.
            Value = Value?.CutFractionalPart(MaxDigitsAfterDot);
        }

        public event EventHandler? ValueChanged;

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Handlers are attached only while the view is in a window and are removed in
            // OnDetachedFromWindow.
            _textInputEditText.TextChanged += OnTextChanged;
            _textInputEditText.FocusChange += OnDecoratedEditTextFocusChanged;
            // Filters are removed in OnDetachedFromWindow, so they are installed again here.
            UpdateFiltersAndFormatting();
        }

        private void OnTextChanged(object? sender, TextChangedEventArgs textChangedEventArgs)
        {
            // Writes the field directly, not through the setter, so the text being typed is not
            // reformatted. Empty or unparsable text becomes 0, not null.
            _decimalValue = decimal.TryParse(_textInputEditText.Text, out var value) ? value : 0;
            ValueChanged.Raise(this);
        }

        protected override void OnDetachedFromWindow()
        {
            _textInputEditText.TextChanged -= OnTextChanged;
            _textInputEditText.FocusChange -= OnDecoratedEditTextFocusChanged;
            // The filters are removed from the EditText before being disposed, so it never holds
            // disposed filters.
            _textInputEditText.SetFilters(Array.Empty<Android.Text.IInputFilter>());
            _lengthInputFilter.Dispose();
            _valueInputFilter.Dispose();
            base.OnDetachedFromWindow();
        }

        private readonly TextInputEditText _textInputEditText;
        private readonly TextInputLayout _textInputLayout;
        private decimal? _decimalValue;
        /// <summary>
        /// Placeholder filters created at construction; UpdateFiltersAndFormatting disposes and
        /// replaces them right away.
        /// </summary>
        private InputFilterLengthFilter _lengthInputFilter = new InputFilterLengthFilter(27);
        /// <summary>
        /// Default of two decimals, matching the initial DecimalInputFilter(2).
        /// </summary>
        private int _maxDigitsAfterDot = 2;
        private IInputFilter _valueInputFilter = new DecimalInputFilter(2);
    }
}
