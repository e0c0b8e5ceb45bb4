/*
 * Inflates one deal-parameter cell (an icon, currency, value and description) into itself. Each
 * property runs FindViewById on every access, so these ids must exist in the inflated layout.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.History.Details.Cards.Closing
{
    [Register("ctrader.DealDetailsOneParameterWithIconView")]
    public sealed class DealDetailsOneParameterWithIconView : FrameLayout
    {
        public DealDetailsOneParameterWithIconView(Context context, IAttributeSet? attributeSet = default) : base(context, attributeSet)
        {
            // Passing true attaches the inflated children to this frame, which is what lets the
            // properties below find them.
            LayoutInflater.From(context)?.Inflate(LayoutId, this, true);
        }

        private static int LayoutId => Resource.Layout.DealDetailsOneParameterWithIconView;

        public ImageView IconImageView => FindViewById<ImageView>(Resource.Id.imgIcon)!;

        public TextView CurrencyLabel => FindViewById<TextView>(Resource.Id.lblCurrency)!;

        public TextView ValueLabel => FindViewById<TextView>(Resource.Id.lblValue)!;

        public TextView DescriptionLabel => FindViewById<TextView>(Resource.Id.lblDescription)!;
    }
}
