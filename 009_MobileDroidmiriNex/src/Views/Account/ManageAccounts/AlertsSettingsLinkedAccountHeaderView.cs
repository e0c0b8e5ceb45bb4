/*
 * A list header row showing a linked account's title, icon, swap-free marker and broker logo, all
 * bound to an ILinkedAccountViewModel. Its child views are found inside the inflated item content
 * by raw numeric IDs. CreateBindings adds this row's bindings after the base class's. The icon
 * goes through the coloured variant of the icon-type converter.
 */
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Accounts.Selector;

namespace Mobile.Droid.miriNex.Views.Account.ManageAccounts
{
    public class AlertsSettingsLinkedAccountHeaderView : BaseListItemView<AlertsSettingsLinkedAccountHeaderView, ILinkedAccountViewModel>
    {
        /// <summary>
        /// These lookups search Content on every access, so they only work after the base item view
        /// has inflated its template.
        /// </summary>
        private AppCompatImageView AccountIconImageView => Content.FindViewById<AppCompatImageView>(2131230797);
        private TextView LinkedTraderAccountLogin => Content.FindViewById<TextView>(2131230799);
        private BrokerLogoView BrokerLogoView => Content.FindViewById<BrokerLogoView>(2131230798);
        private View SwapIcon => Content.FindViewById<View>(2131230800);

        /// <summary>
        /// Passes the inflater holder, data context, parent and template ID unchanged to the base
        /// item view; this class keeps no state of its own.
        /// </summary>
        public AlertsSettingsLinkedAccountHeaderView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(layoutInflaterHolder, dataContext, parent, templateId)
        {
        }

        protected override void CreateBindings(BindingDescriptionSet<AlertsSettingsLinkedAccountHeaderView, ILinkedAccountViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The broker logo view gets BrokerLogoViewModel as its own data context, and its
            // visibility reads IsVisible through that nested model.
            bindingSet
                .BindText(LinkedTraderAccountLogin, vm => vm.Title)
                .BindDrawableId(AccountIconImageView, model => model.IconType, Converters.LinkedAccountIconTypeToColoredResourceIdConverter.Instance)
                .BindVisibility(SwapIcon, model => model.IsSwapFree)
                .BindDataContext(this.BrokerLogoView, vm => vm.BrokerLogoViewModel)
                .BindVisibility(this.BrokerLogoView, vm => vm.BrokerLogoViewModel.IsVisible);
        }
    }
}
