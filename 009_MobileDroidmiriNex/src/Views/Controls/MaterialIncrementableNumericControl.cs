/*
 * A numeric field with decrement and increment buttons whose value lives in the edit text. Value
 * parses the text, and setting it goes through SetValueWithValidation, which clamps to MinValue
 * and MaxValue, updates the buttons' alpha and raises ValueChanged. Holding a button fires
 * repeated triggers that step by CurrentStep, which grows by powers of five as the hold lasts;
 * releasing resets the step and overflow flags, and a short tap applies one StepSize step instead.
 * Typed text is validated as it changes or, in deferred mode, only when an editor action or focus
 * loss commits it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Fragment.App;
using Core.Tools.Extensions;
using Google.Android.Material.TextField;
using JetBrains.Annotations;
using Mobile.Domain.Symbols;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Extensions;
using Mobile.Droid.Infrastructure;
using Math = System.Math;

namespace Mobile.Droid.miriNex.Views.Controls;

[Register("ctrader.MaterialIncrementableNumericControl")]
public sealed class MaterialIncrementableNumericControl : FrameLayout, IEnableControl
{
    /// <summary>
    /// Interval given to the tap-and-hold behaviors, and the time each trigger counts for when
    /// UpdateCurrentStepIfNeeded estimates hold duration.
    /// </summary>
    private readonly TimeSpan _delayBetweenTriggers = 200.Milliseconds();
    /// <summary>
    /// Hold time subtracted before the step starts growing.
    /// </summary>
    private readonly TimeSpan _idleTime = 1.Seconds();
    /// <summary>
    /// Alphas captured from the layout, so dimming and restoring are relative to the designed
    /// values.
    /// </summary>
    private readonly float _decrementOriginalAlpha;
    private readonly float _incrementOriginalAlpha;
    private TapAndHoldTriggerBehavior? _decrementTapAndHoldTriggerBehavior;
    private string? _error;
    
    private TapAndHoldTriggerBehavior? _incrementTapAndHoldTriggerBehavior;
    private bool _isCurrentStepOverflow;
    private bool _isValueOverflow;
    private int? _maxDigitsAfterDot;
    private decimal _maxValue = decimal.MaxValue;
    private decimal _minValue = decimal.MinValue;

    private int _triggerCount;
    /// <summary>
    /// Set while filters are reapplied: the text rewrite reaches SetValueWithValidation through
    /// TextChanged, and this flag keeps it from raising ValueChanged.
    /// </summary>
    private bool _isValueChangedEventDisabled;
    /// <summary>
    /// Deferred mode: typed text is committed only on editor actions or focus loss.
    /// </summary>
    private bool _doesNotApplyChangesOnOnEditTextChanged;
    private bool _isEnabled = true;

    public decimal StepSize { [UsedImplicitly] get; [UsedImplicitly] set; } = decimal.One;

    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public MaterialIncrementableNumericControl(Context context, IAttributeSet? attrs) : base(context, attrs)
    {
        LayoutInflater.From(context)!.Inflate(Resource.Layout.view_material_incrementable_numeric_control, this, true);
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

    public decimal? DefaultValue { [UsedImplicitly] get; [UsedImplicitly] set; }

    public decimal Value
    {
        // Unparsable text, including an empty field, reads as zero.
        get => EditText.Text.ParseDecimalOrDefault(decimal.Zero);
        set => SetValueWithValidation(value);
    }

    public string? Hint
    {
        get => TextInputLayout.Hint;
        set => TextInputLayout.Hint = value;
    }

    public string? Error
    {
        get => _error;

        set
        {
            _error = value;
            ErrorTextView.Text = value;
            ErrorTextView.Visibility = value.HasChars().ToViewState();
        }
    }

    private static InputTypes InputTypes => InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;

    private decimal CurrentStep { get; set; }

    public int? MaxDigitsAfterDot
    {
        // Read back from the installed filter; SingleOrDefault relies on ApplyFilters installing
        // exactly one DecimalInputFilter.
        get => EditText.GetFilters().OfType<DecimalInputFilter>().SingleOrDefault()?.MaxDigitsAfterDot;
        set
        {
            // Null is ignored, so once set, the precision can't go back to the default of 2
            // through this setter.
            if (value == null)
            {
                return;
            }
            
            _maxDigitsAfterDot = value;

            _isValueChangedEventDisabled = true;
            ApplyFilters();
            _isValueChangedEventDisabled = false;
        }
    }

    public override bool Enabled
    {
        get => _isEnabled;
        set
        {
            // The flag is kept here rather than on the base view; UpdateButtonsTransparency reads
            // it through Enabled.
            _isEnabled = value;

            EditText.Enabled = value;
            EditText.Alpha = value ? 1.0f : 0.4f;
            DecrementButton.Enabled = value;
            IncrementButton.Enabled = value;
            UpdateButtonsTransparency();
        }
    }

    public bool EditTextEnabled
    {
        get => EditText.Enabled;
        set => EditText.Enabled = value;
    }

    private void OnEditTextFocusChanged(object e, FocusChangeEventArgs focusChangeEventArgs)
    {
        if (focusChangeEventArgs.HasFocus)
        {
            return;
        }

        // Losing focus rewrites the text through ValueToString; in deferred mode this is also
        // where ValueChanged reports the edit.
        UpdateEditTextValue(Value);

        if (_doesNotApplyChangesOnOnEditTextChanged)
        {
            ValueChanged.Raise(this);
        }
    }

    private bool IsMaxMinValid()
    {
        // Equal or inverted bounds turn clamping off entirely.
        return _minValue < _maxValue;
    }

    private void SetValueWithValidation(decimal value, bool updateEditText = true)
    {
        // With MinValue 1 and MaxValue 10, a value of 15 writes the text for 10 and 0 writes the
        // text for 1, even when updateEditText is false.
        if (IsMaxMinValid() && value < MinValue)
        {
            UpdateEditTextValue(MinValue);
        }
        else if (IsMaxMinValid() && MaxValue < value)
        {
            UpdateEditTextValue(MaxValue);
        }
        else if (updateEditText)
        {
            UpdateEditTextValue(value);
        }

        // Alpha is computed from the text just written, so it reflects the clamped value.
        UpdateButtonsTransparency();

        if (_isValueChangedEventDisabled)
        {
            return;
        }

        ValueChanged.Raise(this);
    }

    public event EventHandler? ValueChanged;

    private string ValueToString(decimal value)
    {
        // -1 is passed when no precision can be read from the filters.
        return new DigitsInfo(MaxDigitsAfterDot ?? -1, 0).FormatPrice(value);
    }

    private void UpdateEditTextValue(decimal value)
    {
        string asString = ValueToString(value);
        // Skipping identical text avoids a TextChanged round trip into OnEditTextChanged.
        if (asString == EditText.Text)
        {
            return;
        }

        EditText.Text = asString;
    }

    private void OnEditTextErrorTextClicked(object sender, EventArgs eventArgs)
    {
        // Clicking the error text restores DefaultValue when one is set; otherwise nothing
        // happens.
        if (DefaultValue.HasValue)
        {
            Value = DefaultValue.Value;
        }
    }

    private void OnIncrementTriggered()
    {
        OnTriggered(+1);
    }

    private void OnDecrementTriggered()
    {
        OnTriggered(-1);
    }

    private void OnTriggered(int sign)
    {
        // After an overflow, further triggers in the same hold are ignored until release clears
        // the flag.
        if (_isValueOverflow)
        {
            return;
        }
        
        _triggerCount++;

        UpdateCurrentStepIfNeeded();

        try
        {
            // The sum goes through the Value setter, so it is clamped and raises ValueChanged;
            // decimal addition beyond its range throws OverflowException.
            Value += sign * CurrentStep; 
        }
        catch (OverflowException)
        {
            _isValueOverflow = true;
        }
    }

    private void TryIncrement()
    {
        try
        {
            // A short tap steps by StepSize; on overflow the value simply stays unchanged.
            Value += StepSize;
        }
        catch (OverflowException)
        {
        }
    }

    private void TryDecrement()
    {
        try
        {
            Value -= StepSize;
        }
        catch (OverflowException)
        {
        }
    }

    private void UpdateCurrentStepIfNeeded()
    {
        if (_isCurrentStepOverflow)
        {
            return;
        }

        // The step is recomputed only on every third trigger.
        if (_triggerCount % 3 != 0)
        {
            return;
        }

        // Hold time is the trigger count times 200 ms minus the 1 s idle time, and only its
        // whole-seconds part is used. For example, 12 triggers give 2400 - 1000 = 1400 ms, so 1
        // second and a step of StepSize * 5, while 18 triggers give 2600 ms and StepSize * 25.
        int elapsedSeconds = (TimeSpan.FromMilliseconds(_triggerCount * _delayBetweenTriggers.Milliseconds) 
                              - _idleTime).Seconds;
        
        if (elapsedSeconds < 0)
        {
            return;
        }

        try
        {
            // Math.Pow works in double; the cast or the multiplication can throw
            // OverflowException, which freezes the step at its last value for the rest of the
            // hold.
            CurrentStep =  StepSize * (decimal)Math.Pow(5, elapsedSeconds);
        }
        catch (OverflowException)
        {
            _isCurrentStepOverflow = true;
        }
    }

    protected override void OnAttachedToWindow()
    {
        base.OnAttachedToWindow();

        // Behaviors are created on every attach and disposed on detach.
        _decrementTapAndHoldTriggerBehavior = DroidInfrastructureServices.TapAndHoldTriggerBehaviorFactory(
            DecrementButton, _delayBetweenTriggers);

        _incrementTapAndHoldTriggerBehavior =  DroidInfrastructureServices.TapAndHoldTriggerBehaviorFactory(
            IncrementButton, _delayBetweenTriggers);

        _decrementTapAndHoldTriggerBehavior.Triggered += OnDecrementTriggered;
        _decrementTapAndHoldTriggerBehavior.ButtonUpTriggered += OnDecrementButtonUpTriggered;
        
        _incrementTapAndHoldTriggerBehavior.Triggered += OnIncrementTriggered;
        _incrementTapAndHoldTriggerBehavior.ButtonUpTriggered += OnIncrementButtonUpTriggered;

        Color errorColor = this.GetMaterialColor(Resource.Attribute.colorError);
        ErrorTextView.SetTextColor(errorColor); 
        
        EditText.TextChanged += OnEditTextChanged;
        EditText.FocusChange += OnEditTextFocusChanged;
        ErrorTextView.Click += OnEditTextErrorTextClicked;
        
        // Only deferred mode subscribes here; the DoesNotApplyChangesOnOnEditTextChanged setter
        // subscribes when it is switched off.
        if (_doesNotApplyChangesOnOnEditTextChanged)
        {
            EditText.EditorAction += OnEditTextEditorAction;
        }
    }

    private void OnEditTextEditorAction(object sender, TextView.EditorActionEventArgs e)
    {
        // In deferred mode, these four actions commit the typed text; empty text is left as is
        // rather than committed as zero.
        if (e.ActionId is ImeAction.Send or ImeAction.Go or ImeAction.Done or ImeAction.Next)
        {
            if (_doesNotApplyChangesOnOnEditTextChanged && !string.IsNullOrEmpty(EditText.Text))
            {
                SetValueWithValidation(Value);
            }
            
            // Clearing focus runs OnEditTextFocusChanged, which reformats the text and, in
            // deferred mode, raises ValueChanged again.
            EditText.ClearFocus();
            if (Context != null)
            {
                (Context.GetSystemService(Context.InputMethodService) as InputMethodManager)?.HideSoftInputFromWindow(EditText.WindowToken, 0);
            }
            
            // Marking the action handled consumes it, so the default IME handling, such as moving
            // focus on Next, does not run.
            e.Handled = true;
        }
    }

    private void OnEditTextChanged(object sender, EventArgs e)
    {
        // During a hold the step path has already validated the value, so text it writes is not
        // processed again.
        if (_triggerCount > 0)
        {
            return;
        }

        // An empty field stays empty so the user can clear it before typing.
        if (EditText.Text == "")
        {
            return;
        }

        if (_doesNotApplyChangesOnOnEditTextChanged)
        {
            return;
        }
        
        // In-range text is kept as typed, while out-of-range text is replaced with the nearer
        // bound.
        SetValueWithValidation(Value, false);
    }

    private void ResetAfterButtonUpTriggered()
    {
        _triggerCount = 0;
        // CurrentStep restarts at StepSize for the next hold.
        CurrentStep = StepSize;
        _isValueOverflow = false;
        _isCurrentStepOverflow = false;
    }

    private void OnIncrementButtonUpTriggered(bool isLongTap)
    {
        ResetAfterButtonUpTriggered();
        
        // A long tap has already applied its steps through triggers, so only a short tap steps
        // once here.
        if (!isLongTap)
        {
            TryIncrement();
        }
    }

    private void OnDecrementButtonUpTriggered(bool isLongTap)
    {
        ResetAfterButtonUpTriggered();
        
        if (!isLongTap)
        {
            TryDecrement();
        }
    }

    public bool DoesNotApplyChangesOnOnEditTextChanged
    {
        set
        {
            // Removing the handler first keeps it from being subscribed twice.
            EditText.EditorAction -= OnEditTextEditorAction;

            // In deferred mode OnAttachedToWindow subscribes while detached.
            if (!value || IsAttachedToWindow)
            {
                EditText.EditorAction += OnEditTextEditorAction;
            }

            _doesNotApplyChangesOnOnEditTextChanged = value;
        }
    }

    private void UpdateButtonsTransparency()
    {
        // An original alpha of 1 drops to 0.25 at or below MinValue, or when the control is
        // disabled.
        DecrementButton.Alpha = Value <= MinValue || !Enabled 
            ? _decrementOriginalAlpha / 4.0f
            : _decrementOriginalAlpha;

        IncrementButton.Alpha = Value >= MaxValue || !Enabled  
            ? _incrementOriginalAlpha / 4.0f
            : _incrementOriginalAlpha;
    }

    private void ApplyFilters()
    {
        // Replaces every filter with one DecimalInputFilter, using 2 until MaxDigitsAfterDot is
        // set, then rewrites the text.
        EditText.SetFilters(_maxDigitsAfterDot != null 
            ? [new DecimalInputFilter(_maxDigitsAfterDot.Value)] 
            : [new DecimalInputFilter(2)]);
        
        UpdateEditTextValue(Value);
    }

    protected override void OnDetachedFromWindow()
    {
        if (_decrementTapAndHoldTriggerBehavior != null)
        {
            _decrementTapAndHoldTriggerBehavior.Triggered -= OnDecrementTriggered;
            _decrementTapAndHoldTriggerBehavior.ButtonUpTriggered -= OnDecrementButtonUpTriggered;
            _decrementTapAndHoldTriggerBehavior.Dispose();
            _decrementTapAndHoldTriggerBehavior = null;
        }
        
        if (_incrementTapAndHoldTriggerBehavior != null)
        {
            _incrementTapAndHoldTriggerBehavior.Triggered -= OnIncrementTriggered;
            _incrementTapAndHoldTriggerBehavior.ButtonUpTriggered -= OnIncrementButtonUpTriggered;
            _incrementTapAndHoldTriggerBehavior.Dispose();
            _incrementTapAndHoldTriggerBehavior = null;
        }

        EditText.TextChanged -= OnEditTextChanged;
        EditText.FocusChange -= OnEditTextFocusChanged;

        if (_doesNotApplyChangesOnOnEditTextChanged)
        {
            EditText.EditorAction -= OnEditTextEditorAction;
        }
        
        ErrorTextView.Click -= OnEditTextErrorTextClicked;
        
        base.OnDetachedFromWindow();
    }

    /// <summary>
    /// View accessors search the hierarchy on each call.
    /// </summary>
    private TextInputLayout TextInputLayout => FindViewById<TextInputLayout>(Resource.Id.textInputLayout);
    private TextInputEditText EditText => FindViewById<TextInputEditText>(Resource.Id.editText);
    private ImageButton DecrementButton => FindViewById<ImageButton>(Resource.Id.decrementButton);
    private ImageButton IncrementButton => FindViewById<ImageButton>(Resource.Id.incrementButton);
    private TextView ErrorTextView => FindViewById<TextView>(Resource.Id.errorTextView);
}
