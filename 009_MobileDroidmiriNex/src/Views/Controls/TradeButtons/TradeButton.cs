using Android.Content;
using Android.Util;
using Android.Widget;
using Mobile.Domain.Traders;

namespace Mobile.Droid.miriNex.Views.Controls.TradeButtons;

/// <summary>
/// Base of the buy and sell buttons: a button frame whose subclass fixes the trade side.
/// </summary>
public abstract class TradeButton : FrameLayout
{
    protected TradeButton(Context context, IAttributeSet attributeSet)
        : base(context, attributeSet)
    {
    }

    protected abstract TradeSide TradeSide { get; }
}
