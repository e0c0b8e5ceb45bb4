/*
 * Inflates a parameter cell for the shared-deal image (an icon, title, value and description) into
 * itself. SharedDealView fills these children. Each property looks its child up again on every
 * access rather than caching it.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.History.Details.Cards.Closing
{
    [Register("ctrader.SharedDealOneParameterWithIconView")]
    public sealed class SharedDealOneParameterWithIconView : FrameLayout
    {
        public SharedDealOneParameterWithIconView(Context context, IAttributeSet? attributeSet = default) : base(context, attributeSet)
        {
            // Passing true makes the inflated views children of this frame, so the id lookups
            // below resolve against them.
            LayoutInflater.From(context)?.Inflate(LayoutId, this, true);
        }

        private static int LayoutId => Resource.Layout.SharedDealOneParameterWithIconView;

        public ImageView IconImageView => FindViewById<ImageView>(Resource.Id.imgIcon)!;

        public TextView TitleLabel => FindViewById<TextView>(Resource.Id.lblTitle)!;
        
        public TextView ValueLabel => FindViewById<TextView>(Resource.Id.lblValue)!;
        
        public TextView DescriptionLabel => FindViewById<TextView>(Resource.Id.lblDescription)!;
    }
}
