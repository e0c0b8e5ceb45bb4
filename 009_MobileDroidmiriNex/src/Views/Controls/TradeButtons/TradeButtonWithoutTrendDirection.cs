using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services;

namespace Mobile.Droid.miriNex.Views.Controls.TradeButtons;

/// <summary>
/// A buy or sell button that shows its side and the quote it trades at, without the quote's trend direction. Its
/// side is set by the view that holds it; a single tap asks for a confirmation in TapTradeMode.WithConfirmation.
/// </summary>
[Register("mirinex.TradeButtonWithoutTrendDirection")]
public class TradeButtonWithoutTrendDirection : FrameLayout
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

    private void UpdateText()
    {
        var side = _tradeSide == TradeSide.Buy ? MobileStrings.Buy : MobileStrings.Sell;
        _textView.Text = _quote is { } quote ? $"{side} {quote.GetFormattedPrice()}" : side;
    }
}
