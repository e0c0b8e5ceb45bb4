/*
 * Fills the fixed column headings of the price alert list with symbol, condition and price labels
 * during localization, and binds nothing to a view model.
 */
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using static Mobile.Infrastructure.CommonInfrastructureServices;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.PriceAlerts
{
    public class PriceAlertsHeaderRecyclerViewHolder: BaseRecyclerViewHolder
    {
        public PriceAlertsHeaderRecyclerViewHolder(Android.Views.View itemView, IAndroidBindingContext context) : base(itemView, context)
        {
        }

        private TextView Symbol => ItemView.FindViewById<TextView>(Resource.Id.symbol);
        private TextView Condition => ItemView.FindViewById<TextView>(Resource.Id.condition);
        private TextView Price => ItemView.FindViewById<TextView>(Resource.Id.price);

        protected override void Localize(Android.Views.View view)
        {
            base.Localize(view);

            // The symbol heading comes from the broker-specific strings provider, while the
            // condition and price headings come from the shared mobile strings.
            Symbol.Text = BrokerSpecificStringsProvider.Symbol;
            Condition.Text = LocalizedStrings.MobileStrings.PriceAlerts_Condition;
            Price.Text = LocalizedStrings.MobileStrings.Price;
        }
    }
}
