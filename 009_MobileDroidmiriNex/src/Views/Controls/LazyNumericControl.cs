/*
 * Holds a nullable decimal behind a Material text field. Each text change is parsed into the
 * stored value, and setting Value writes it back as text with two fixed decimals. Gaining focus
 * clears a zero value so typing starts from an empty field. Losing focus or any editor action
 * raises ValueChanged, and losing focus also reformats the text. Filters and text handlers are
 * installed on attach and removed on detach, so text changed while detached never reaches the
 * stored value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Core.Tools.Extensions;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Views.Controls
{
    /// <summary>
    /// The Java name lets layout XML reference this control.
    /// </summary>
    [Register("ctrader.LazyNumericControl")]
    public sealed class LazyNumericControl : FrameLayout
    {
        /// <summary>
        /// Limit for the length filter: at most 27 characters, counting any sign or separator.
        /// </summary>
        private const int MaxTotalDigitsConstraint = 27;
        
        private readonly TextInputEditText _textInputEditText;
        /// <summary>
        /// Null until Value is set or the text changes while attached; text that fails to parse
        /// stores zero rather than null.
        /// </summary>
        private decimal? _decimalValue;

        private InputFilterLengthFilter _lengthInputFilter = new InputFilterLengthFilter(MaxTotalDigitsConstraint);
        private IInputFilter _valueInputFilter = new DecimalInputFilter(2);

        [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
        public LazyNumericControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.view_lazy_numeric_control, this, true);
            _textInputEditText = FindViewById<TextInputEditText>(Resource.Id.textInputEditText);
            _textInputEditText.LayoutDirection = LayoutDirection.Ltr;

            UpdateFilters();
        }

        public event EventHandler ValueChanged;
        
        public void SetTextHorizontalGravity(GravityFlags value)
        {
            // Only a single horizontal flag is accepted; combined or vertical flags throw
            // NotSupportedException, and vertical centering is always added.
            if (!(value == GravityFlags.Start || value == GravityFlags.End || value == GravityFlags.Left ||
                  value == GravityFlags.Right || value == GravityFlags.CenterHorizontal))
            {
                throw new NotSupportedException();
            }

            _textInputEditText.Gravity = GravityFlags.CenterVertical | value;
        }

        private void OnTextInputEditTextFocusChanged(object sender, FocusChangeEventArgs focusChangeEventArgs)
        {
            if (focusChangeEventArgs.HasFocus)
            {
                // A null or zero value clears the field on focus; empty text parses as zero, so
                // the stored value stays zero.
                if ((Value ?? decimal.Zero) == decimal.Zero && _textInputEditText.Text != string.Empty)
                {
                    _textInputEditText.Text = string.Empty;
                }
            }
            else
            {
                // ValueChanged fires before reformatting, so handlers see the value as typed; the
                // "F2" rewrite then rounds it through OnTextChanged.
                ValueChanged.Raise(this);
                UpdateVisibleText();
            }
        }

        private void OnEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Every editor action raises ValueChanged, not only Done or Next.
            ValueChanged.Raise(this);

            if (e.ActionId == ImeAction.Done)
            {
                this.HideKeyboard();
            }
            else if (e.ActionId == ImeAction.Next)
            {
                _textInputEditText
                    .FocusSearch(FocusSearchDirection.Forward)
                    ?.RequestFocus();
            }
        }

        private void UpdateVisibleText()
        {
            // Null is shown as zero with two decimals; "F" formatting and decimal.TryParse both
            // use the current culture.
            _textInputEditText.Text = (Value ?? 0).ToString("F" + 2);
        }

        private void UpdateFilters()
        {
            // Detaching disposes these filters, so each call disposes the current pair and builds
            // fresh ones.
            _lengthInputFilter.Dispose();
            _lengthInputFilter = new InputFilterLengthFilter(MaxTotalDigitsConstraint);
            
            _valueInputFilter.Dispose();
            _valueInputFilter = new DecimalInputFilter(2);

            _textInputEditText.SetFilters(new[]
            {
                _lengthInputFilter,
                _valueInputFilter
            });
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Filters are rebuilt here because detaching removed and disposed them.
            UpdateFilters();
            _textInputEditText.TextChanged += OnTextChanged;
            _textInputEditText.FocusChange += OnTextInputEditTextFocusChanged;
            _textInputEditText.EditorAction += OnEditorAction;
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            // This also runs for text set by Value, so 1.239 is shown as "1.24" and re-parsed,
            // leaving 1.24 stored.
            _decimalValue = decimal.TryParse(_textInputEditText.Text, out decimal parsed) ? parsed : decimal.Zero;
        }

        protected override void OnDetachedFromWindow()
        {
            _textInputEditText.TextChanged -= OnTextChanged;
            _textInputEditText.FocusChange -= OnTextInputEditTextFocusChanged;
            _textInputEditText.EditorAction -= OnEditorAction;
            _textInputEditText.SetFilters(Array.Empty<IInputFilter>());
            
            _lengthInputFilter.Dispose();
            _valueInputFilter.Dispose();
            
            base.OnDetachedFromWindow();
        }

        public decimal? Value
        {
            get => _decimalValue;
            set
            {
                // Assigning the same value leaves the text untouched.
                if (_decimalValue == value)
                {
                    return;
                }

                _decimalValue = value;
                UpdateVisibleText();
            }
        }
    }
}
