/*
 * Builds, in code, a horizontal pair of equally wide clickable labels and keeps one boolean saying
 * whether the right label is highlighted. Taps write that boolean through the property. Its setter
 * updates both labels' Selected state and then raises the change event. The constructor calls
 * UpdateSelection directly, so the left label starts selected without the event being raised.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Mobile.Droid.miriNex.Views.Controls;

/// <summary>
/// Two options side by side, one of them highlighted. A tap on an option highlights it and raises
/// IsHighlightingRightOptionChanged, so a two-way binding writes the choice back. The labels are
/// set from code.
/// </summary>
public class TwoSideSwitch : LinearLayout
{
    private readonly TextView _leftOption;
    private readonly TextView _rightOption;
    /// <summary>
    /// false means the left option is highlighted, which is also the starting state.
    /// </summary>
    private bool _isHighlightingRightOption;

    public TwoSideSwitch(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
        Orientation = Orientation.Horizontal;

        _leftOption = CreateOption(context);
        _rightOption = CreateOption(context);
        AddView(_leftOption);
        AddView(_rightOption);

        // Tapping the side already highlighted changes nothing and raises no event, because the
        // setter returns early on an equal value.
        _leftOption.Click += (_, _) => IsHighlightingRightOption = false;
        _rightOption.Click += (_, _) => IsHighlightingRightOption = true;

        UpdateSelection();
    }

    public event EventHandler IsHighlightingRightOptionChanged;

    public string LeftOptionText
    {
        get => _leftOption.Text;
        set => _leftOption.Text = value;
    }

    public string RightOptionText
    {
        get => _rightOption.Text;
        set => _rightOption.Text = value;
    }

    public bool IsHighlightingRightOption
    {
        get => _isHighlightingRightOption;
        set
        {
            // The same early return stops the event from firing when a binding writes back the
            // value it just read.
            if (_isHighlightingRightOption == value)
            {
                return;
            }

            _isHighlightingRightOption = value;
            UpdateSelection();
            // Raised after the labels are updated, so handlers already see the new state on
            // screen.
            IsHighlightingRightOptionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private void UpdateSelection()
    {
        // Exactly one of the two labels is selected at any time.
        _leftOption.Selected = !_isHighlightingRightOption;
        _rightOption.Selected = _isHighlightingRightOption;
    }

    private static TextView CreateOption(Context context)
    {
        // Width 0 with weight 1 gives each option half the row, whatever the length of its text.
        return new TextView(context)
        {
            Gravity = GravityFlags.Center,
            LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1f),
            Clickable = true,
        };
    }
}
