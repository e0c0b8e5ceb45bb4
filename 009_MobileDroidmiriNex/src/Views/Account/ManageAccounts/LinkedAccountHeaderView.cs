/*
 * A list header row showing a linked account's title, icon, swap-free marker and broker logo,
 * bound to an ILinkedAccountViewModel. Child views are found inside the inflated item content by
 * raw numeric IDs, and CreateBindings runs after the base class's bindings. The icon drawable
 * comes from IconType through the white variant of the icon-type converter.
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
    public class LinkedAccountHeaderView : BaseListItemView<LinkedAccountHeaderView, ILinkedAccountViewModel>
    {
        /// <summary>
        /// Each lookup searches Content on every access, so these properties only work after the
        /// base class has inflated the item template.
        /// </summary>
        private AppCompatImageView AccountIconImageView => Content.FindViewById<AppCompatImageView>(2131232797);
        private TextView LinkedTraderAccountLogin => Content.FindViewById<TextView>(2131232799);
        private BrokerLogoView BrokerLogoView => Content.FindViewById<BrokerLogoView>(2131232798);
        private View SwapIcon => Content.FindViewById<View>(2131232800);

        /// <summary>
        /// All arguments go straight to the base item view; nothing else is set up here.
        /// </summary>
        public LinkedAccountHeaderView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(layoutInflaterHolder, dataContext, parent, templateId)
        {
        }

        protected override void CreateBindings(BindingDescriptionSet<LinkedAccountHeaderView, ILinkedAccountViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The broker logo receives BrokerLogoViewModel as its data context, and its visibility
            // follows IsVisible on that nested model.
            bindingSet
                .BindText(LinkedTraderAccountLogin, vm => vm.Title)
                .BindDrawableId(AccountIconImageView, model => model.IconType, Converters.LinkedAccountIconTypeToWhiteResourceIdConverter.Instance)
                .BindVisibility(SwapIcon, model => model.IsSwapFree)
                .BindDataContext(this.BrokerLogoView, vm => vm.BrokerLogoViewModel)
                .BindVisibility(this.BrokerLogoView, vm => vm.BrokerLogoViewModel.IsVisible);
        }
    }
}
