/*
 * Renders one blotter list row that reports a newly created account. The view model's title, time,
 * deposit currency, leverage and account type are bound as text. Its IsLive flag picks live or
 * demo drawables for two image views. The caption labels beside the values are not bound: they are
 * filled once from localized strings in Localize.
 */
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.Items.AccountCreated;

namespace Mobile.Droid.miriNex.Views.Blotter
{
    public class AccountCreatedItemViewHolder : BaseRecyclerViewHolder<IAccountCreatedItemViewModel>
    {
        /// <summary>
        /// Each property calls FindViewById on every access rather than caching the view, so it
        /// yields whatever the row's current layout holds.
        /// </summary>
        private ImageView IconImageView => FindViewById<ImageView>(Resource.Id.icon_image_view);
        private TextView TitleTextView => FindViewById<TextView>(Resource.Id.title_text_view);
        private TextView TimeTextView => FindViewById<TextView>(Resource.Id.time_text_view);

        private ImageView AccountCreatedImageView => FindViewById<ImageView>(Resource.Id.account_created_image_view);

        private TextView DepositCurrencyTitleTextView => FindViewById<TextView>(Resource.Id.deposit_currency_title_text_view);
        private TextView DepositCurrencyValueTextView => FindViewById<TextView>(Resource.Id.deposit_currency_value_text_view);

        private TextView LeverageTitleTextView => FindViewById<TextView>(Resource.Id.leverage_title_text_view);
        private TextView LeverageValueTextView => FindViewById<TextView>(Resource.Id.leverage_value_text_view);

        private TextView AccountTypeTitleTextView => FindViewById<TextView>(Resource.Id.account_type_title_text_view);
        private TextView AccountTypeValueTextView => FindViewById<TextView>(Resource.Id.account_type_value_text_view);

        public AccountCreatedItemViewHolder(View view, IAndroidBindingContext context)
            : base(view, context)
        {
        }

        /// <summary>
        /// The base bindings are created first, then this row's bindings are added to the same set
        /// in one fluent chain.
        /// </summary>
        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IAccountCreatedItemViewModel>, IAccountCreatedItemViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindText(TitleTextView, vm => vm.Title)
                .BindText(TimeTextView, vm => vm.TimeViewModel.Value)
                .BindText(DepositCurrencyValueTextView, vm => vm.DepositCurrency)
                .BindText(LeverageValueTextView, vm => vm.Leverage)
                .BindText(AccountTypeValueTextView, vm => vm.AccountTypeString)
                .BindDrawableId(IconImageView, model => model.IsLive,
                                isLive => isLive ? Resource.Drawable.ic_real : Resource.Drawable.ic_demo)
                .BindDrawableId(AccountCreatedImageView, model => model.IsLive,
                                isLive => isLive ? Resource.Drawable.ic_item_account_created_real : Resource.Drawable.ic_item_account_created_demo);
        }

        /// <summary>
        /// Only the three caption labels are set here, since their text never depends on the view
        /// model. The matching value views are filled by the bindings instead.
        /// </summary>
        protected override void Localize(View view)
        {
            base.Localize(view);

            DepositCurrencyTitleTextView.Text = MobileStrings.Currency;
            LeverageTitleTextView.Text = MobileStrings.Leverage;
            AccountTypeTitleTextView.Text = MobileStrings.Type;
        }
    }
}
