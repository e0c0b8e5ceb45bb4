/*
 * A selectable sell button that shows the current spot price, taken from Quote.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Mobile.Domain.Traders;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.SellSelectableButtonWithPrice")]
    public sealed class SellSelectableButtonWithPrice : SelectableTradeButton {
        public SellSelectableButtonWithPrice(Context context, IAttributeSet? attrs) : base(context, attrs) {
        }

        protected override TradeSide TradeSide => TradeSide.Sell;

        protected override bool HasPrice => true;
    }
}
