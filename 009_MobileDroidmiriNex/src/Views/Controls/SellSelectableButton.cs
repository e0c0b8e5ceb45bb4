/*
 * A selectable sell button that hides its spot price.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Mobile.Domain.Traders;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.SellSelectableButton")]
    public sealed class SellSelectableButton : SelectableTradeButton {
        public SellSelectableButton(Context context, IAttributeSet? attrs) : base(context, attrs) {
        }

        protected override TradeSide TradeSide => TradeSide.Sell;

        protected override bool HasPrice => false;
    }
}
