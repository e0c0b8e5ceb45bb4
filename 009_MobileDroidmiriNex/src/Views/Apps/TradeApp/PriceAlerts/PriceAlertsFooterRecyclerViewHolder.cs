/*
 * Binds the price alert list's footer to the list view model: a cancel-all button runs the
 * cancel-all command, a visibility flag shows or collapses the whole footer, and the button label
 * comes from localized strings.
 */
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.PriceAlerts
{
    public class PriceAlertsFooterRecyclerViewHolder : BaseRecyclerViewHolder<IPriceAlertsListViewModel>
    {
        public PriceAlertsFooterRecyclerViewHolder(Android.Views.View itemView, IAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void CreateBindings(Android.Views.View view, BindingDescriptionSet<BaseRecyclerViewHolder<IPriceAlertsListViewModel>, IPriceAlertsListViewModel> bindingSet)
        {
            // Visibility is bound on the whole footer view rather than on the button alone, so a
            // false flag is converted to Gone and the footer takes no space in the list.
            bindingSet
                .BindClickAndEnability(CancelAllButton, vm => vm.CancelAllCommand)
                .BindVisibility(view, vm => vm.IsCancelAllVisible, TrueToVisibleFalseToGoneConverter.Instance);
        }

        private Button CancelAllButton => FindViewById<Button>(Resource.Id.cancelAllButton);

        protected override void Localize(Android.Views.View view)
        {
            base.Localize(view);

            CancelAllButton.Text = LocalizedStrings.MobileStrings.CancelAll;
        }
    }
}
