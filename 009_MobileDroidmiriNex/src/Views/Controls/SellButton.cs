/*
 * A trade button fixed to the sell side.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Mobile.Domain.Traders;
using Mobile.Droid.miriNex.Views.Controls.TradeButtons;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.SellButton")]
    public sealed class SellButton : TradeButton
    {
        public SellButton(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
        {
        }

        protected override TradeSide TradeSide => TradeSide.Sell;
    }
}
