/*
 * A selectable trade button fixed to the buy side that reports it has no price, registered for use
 * from layouts.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Mobile.Domain.Traders;

namespace Mobile.Droid.miriNex.Views.Controls;

[Register("ctrader.BuySelectableButton")]
public sealed class BuySelectableButton : SelectableTradeButton
{
    public BuySelectableButton(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    protected override TradeSide TradeSide => TradeSide.Buy;

    /// <summary>
    /// This is the only difference from BuySelectableButtonWithPrice.
    /// </summary>
    protected override bool HasPrice => false;
}
