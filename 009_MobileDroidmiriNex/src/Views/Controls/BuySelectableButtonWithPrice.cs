/*
 * A selectable buy-side trade button that reports it has a price, the counterpart of
 * BuySelectableButton.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Mobile.Domain.Traders;

namespace Mobile.Droid.miriNex.Views.Controls;

[Register("ctrader.BuySelectableButtonWithPrice")]
public sealed class BuySelectableButtonWithPrice : SelectableTradeButton
{
    public BuySelectableButtonWithPrice(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    protected override TradeSide TradeSide => TradeSide.Buy;

    /// <summary>
    /// Setting this to true is the only difference from BuySelectableButton.
    /// </summary>
    protected override bool HasPrice => true;
}
