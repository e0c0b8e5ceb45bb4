/*
 * A quick-trade button fixed to the sell side, using the magenta color for its static (market
 * sentiment) background.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Mobile.Domain.Traders;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.QuickSellButton")]
    public sealed class QuickSellButton : QuickTradeButton
    {
        protected override int StaticColor { get; } = Resource.Color.material_ctrader_magenta;

        public QuickSellButton(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
        {
            // Setting TradeSide runs the base init accessor, which lays out the child views and
            // sets the Sell caption.
            TradeSide = TradeSide.Sell;
        }
    }
}
