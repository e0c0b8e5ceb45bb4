/*
 * A numeric text field with increment and decrement buttons, bounded by MinValue and MaxValue.
 * Value is always parsed from the edit text. Leaving focus or pressing an IME action clamps and
 * commits it and raises ValueChanged. The buttons only run the bound commands, and their
 * transparency shows whether the value is at a bound or the control is disabled. A single
 * DecimalInputFilter limits typing to the configured number of decimals. Event handlers are added
 * on attach and removed on detach.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Google.Android.Material.TextField;
using Mobile.Domain.Symbols;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Controls.Input;
using Mobile.ViewModels.Extensions;
using FrameLayout = Android.Widget.FrameLayout;
using TextView = Android.Widget.TextView;

namespace Mobile.Droid.miriNex.Views.Controls;

[Register("ctrader.CommandIncrementableNumericControl")]
public sealed class CommandIncrementableNumericControl : FrameLayout, IEnableControl
{
    /// <summary>
    /// The alphas from the inflated layout are kept so dimming can always be computed from the
    /// original value instead of the current one.
    /// </summary>
    private readonly float _decrementOriginalAlpha;
    private readonly float _incrementOriginalAlpha;
    private string _error;
    private bool _isEnabled = true;
    private bool _isValueChangedEventDisabled;
    /// <summary>
    /// Both bounds start at the extremes of decimal, so nothing is clamped until they are set.
    /// </summary>
    private decimal _maxValue = decimal.MaxValue;
    private decimal _minValue = decimal.MinValue;
    private int? _maxDigitsAfterDot;

    public decimal StepSize { get; set; } = decimal.One;

    public CommandIncrementableNumericControl(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
        var inflater = LayoutInflater.From(context).NotNull();
        inflater.Inflate(2131427788, this, true);

        EditText.InputType = InputTypes;
        _decrementOriginalAlpha = DecrementButton.Alpha;
        _incrementOriginalAlpha = IncrementButton.Alpha;
        ApplyFilters();
    }

    public decimal MaxValue
    {
        get => _maxValue;
        set
        {
            _maxValue = value;
            UpdateButtonsTransparency();
        }
    }

    public decimal MinValue
    {
        get => _minValue;
        set
        {
            _minValue = value;
            UpdateButtonsTransparency();
        }
    }

    public decimal Value
    {
        // There is no stored value: text that is empty or cannot be parsed reads as 0.
        get => EditText.Text.ParseDecimalOrDefault(0);
        set => SetValueWithValidation(value, true);
    }

    public string Hint
    {
        get => TextInputLayout.Hint;
        set => TextInputLayout.Hint = value;
    }

    public string Error
    {
        get => _error;
        set
        {
            _error = value;
            ErrorTextView.Text = value;
            ErrorTextView.Visibility = (value.HasChars()).ToViewState();
        }
    }

    public IMobileCommand IncrementCommand { get; set; }

    public IMobileCommand DecrementCommand { get; set; }

    public int? MaxDigitsAfterDot
    {
        // ApplyFilters always installs exactly one DecimalInputFilter, so SingleOrDefault finds it
        // here.
        get => EditText.GetFilters().NotNull().OfType<DecimalInputFilter>().SingleOrDefault()?.MaxDigitsAfterDot;
        set
        {
            // Null is ignored, so once a limit has been set it cannot be cleared through this
            // setter.
            if (value == null)
                return;

            _maxDigitsAfterDot = value;
            _isValueChangedEventDisabled = true;
            // The new filter takes effect, and the current value is reformatted to the new number
            // of decimals.
            ApplyFilters();
            _isValueChangedEventDisabled = false;
        }
    }

    public override bool Enabled
    {
        get => _isEnabled;
        set
        {
            _isEnabled = value;
            EditText.Enabled = value;
            // Besides the enabled state, the text field is faded to 0.4 alpha when disabled.
            EditText.Alpha = value ? 1.0f : 0.4f;

            DecrementButton.Enabled = value;
            IncrementButton.Enabled = value;
            UpdateButtonsTransparency();
        }
    }

    private static InputTypes InputTypes => InputTypes.ClassNumber | InputTypes.NumberFlagSigned | InputTypes.NumberFlagDecimal;

    private TextInputLayout TextInputLayout => FindViewById<TextInputLayout>(2131232961);
    private TextInputEditText EditText => FindViewById<TextInputEditText>(2131232960);
    private ImageButton DecrementButton => FindViewById<ImageButton>(2131232957);
    private ImageButton IncrementButton => FindViewById<ImageButton>(2131232959);
    private TextView ErrorTextView => FindViewById<TextView>(2131232958);

    private void OnIncrementButtonClicked(object sender, EventArgs e)
    {
        // The buttons never change the value themselves; with no command bound, a tap does
        // nothing.
        IncrementCommand?.Execute();
    }

    private void OnDecrementButtonClicked(object sender, EventArgs e)
    {
        DecrementCommand?.Execute();
    }

    /// <summary>
    /// Example: with MinValue 1, a value of 0.5 writes "1" into the text even when updateEditText
    /// is false; an in-range value is written only when updateEditText is true, for example after a
    /// focus change, where the text already holds it.
    /// </summary>
    private void SetValueWithValidation(decimal value, bool updateEditText)
    {
        if (value < MinValue)
        {
            UpdateEditTextValue(MinValue);
        }
        else if (value > MaxValue)
        {
            UpdateEditTextValue(MaxValue);
        }
        else if (updateEditText)
        {
            UpdateEditTextValue(value);
        }

        UpdateButtonsTransparency();

        // ValueChanged is raised after clamping as well, unless the flag is set.
        if (_isValueChangedEventDisabled)
        {
            return;
        }

        ValueChanged?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler ValueChanged;

    private void UpdateEditTextValue(decimal value)
    {
        var newText = ValueToString(value);
        // The text is reassigned only when the formatted string differs, which keeps the cursor
        // and avoids redundant text updates.
        if (newText != EditText.Text)
        {
            EditText.Text = newText;
        }
    }

    private string ValueToString(decimal value)
    {
        // -1 is passed to DigitsInfo when no filter is found.
        var digitsInfo = new DigitsInfo(MaxDigitsAfterDot ?? -1, 0);
        return digitsInfo.FormatPrice(value);
    }

    private void UpdateButtonsTransparency()
    {
        // Example: with an original alpha of 1.0, a value at or below MinValue, or a disabled
        // control, sets the decrement button to 0.25.
        DecrementButton.Alpha = (Value <= MinValue || !Enabled) ? _decrementOriginalAlpha / 4 : _decrementOriginalAlpha;
        IncrementButton.Alpha = (Value >= MaxValue || !Enabled) ? _incrementOriginalAlpha / 4 : _incrementOriginalAlpha;
    }

    private void ApplyFilters()
    {
        // Until MaxDigitsAfterDot has been set, the filter uses its default of 2 decimal places.
        EditText.SetFilters(_maxDigitsAfterDot != null ? new IInputFilter[] { new DecimalInputFilter(_maxDigitsAfterDot.Value) } : new IInputFilter[] { new DecimalInputFilter() });

        UpdateEditTextValue(Value);
    }

    private void OnEditTextFocusChanged(object sender, FocusChangeEventArgs e)
    {
        if (!e.HasFocus)
        {
            // Losing focus clamps without rewriting in-range text, then updates the buttons and
            // raises ValueChanged.
            SetValueWithValidation(Value, false);
        }
    }

    private void OnEditTextEditorAction(object sender, TextView.EditorActionEventArgs e)
    {
        // Done, Go, Send and Search commit the value; other actions are left unhandled so the
        // default behaviour applies.
        var isActionToBeApplied = e.ActionId == ImeAction.Done || e.ActionId == ImeAction.Go
                                                               || e.ActionId == ImeAction.Send || e.ActionId == ImeAction.Search;

        if (isActionToBeApplied)
        {
            SetValueWithValidation(Value, true);
            EditText.ClearFocus();
            (Context?.GetSystemService(Context.InputMethodService) as InputMethodManager)?
                .HideSoftInputFromWindow(EditText.WindowToken, HideSoftInputFlags.None);
            e.Handled = true;
        }
    }

    protected override void OnAttachedToWindow()
    {
        base.OnAttachedToWindow();
        // Handlers are added on attach and removed on detach, so reattaching never subscribes
        // twice.
        IncrementButton.Click += OnIncrementButtonClicked;
        DecrementButton.Click += OnDecrementButtonClicked;
        EditText.FocusChange += OnEditTextFocusChanged;
        EditText.EditorAction += OnEditTextEditorAction;
    }

    protected override void OnDetachedFromWindow()
    {
        IncrementButton.Click -= OnIncrementButtonClicked;
        DecrementButton.Click -= OnDecrementButtonClicked;
        EditText.FocusChange -= OnEditTextFocusChanged;
        EditText.EditorAction -= OnEditTextEditorAction;
        base.OnDetachedFromWindow();
    }
}
