using System;
using Android.Content;
using Android.Runtime;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Traders;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services;

namespace Mobile.Droid.miriNex.Views.Controls.TradeButtons;

/// <summary>
/// A buy or sell button that shows its side and the quote it trades at, without the quote's trend direction. Its
/// side is set by the view that holds it; a single tap asks for a confirmation in TapTradeMode.WithConfirmation.
/// Each click (its own tap, or a click performed on it) reaches the tap bindings as a touch down and up through
/// CustomTouch, so their gesture detector tells a single tap from a double one.
/// </summary>
[Register("mirinex.TradeButtonWithoutTrendDirection")]
public class TradeButtonWithoutTrendDirection : FrameLayout, ICustomTouchEvent
{
    private readonly TextView _textView;
    private TradeSide _tradeSide;
    private Quote? _quote;

    public TradeButtonWithoutTrendDirection(Context context, IAttributeSet attributeSet = null)
        : base(context, attributeSet)
    {
        _textView = new TextView(context);
        AddView(_textView);
        Clickable = true;
    }

    public TradeSide TradeSide
    {
        get => _tradeSide;
        set
        {
            _tradeSide = value;
            UpdateText();
        }
    }

    public Quote? Quote
    {
        get => _quote;
        set
        {
            _quote = value;
            UpdateText();
        }
    }

    public TapTradeMode TapTradeMode { get; set; }

    public event EventHandler<TouchEventArgs> CustomTouch;

    public override bool PerformClick()
    {
        var time = SystemClock.UptimeMillis();
        CustomTouch?.Invoke(this, new TouchEventArgs(true, MotionEvent.Obtain(time, time, MotionEventActions.Down, 0, 0, 0)));
        CustomTouch?.Invoke(this, new TouchEventArgs(true, MotionEvent.Obtain(time, time, MotionEventActions.Up, 0, 0, 0)));
        return base.PerformClick();
    }

    private void UpdateText()
    {
        var side = _tradeSide == TradeSide.Buy ? MobileStrings.Buy : MobileStrings.Sell;
        _textView.Text = _quote is { } quote ? $"{side} {quote.GetFormattedPrice()}" : side;
    }
}
