/*
 * A trade button fixed to the buy side, registered under a Java name so layout files can create
 * it.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Mobile.Domain.Traders;
using Mobile.Droid.miriNex.Views.Controls.TradeButtons;

namespace Mobile.Droid.miriNex.Views.Controls;

[Register("ctrader.BuyButton")]
public class BuyButton : TradeButton
{
    public BuyButton(Context context, IAttributeSet attributeSet)
        : base(context, attributeSet)
    {
    }

    /// <summary>
    /// All side-dependent behaviour comes from TradeButton reading this value.
    /// </summary>
    protected override TradeSide TradeSide => TradeSide.Buy;
}
