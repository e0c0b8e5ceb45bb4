/*
 * Shared fragment for price alert tabs. It uses the price alert list layout, gives the recycler
 * view its header, footer and row holders, and binds the loading, info-message and empty-state
 * views to the tab view model. The header is bound to the tab view model itself, the footer to its
 * list view model, and each row to one item. Holder creators are set in OnLayoutCreated, while the
 * bindings are declared in CreateBindings.
 */
using System.Linq.Expressions;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Core.Binding.Combiners;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.PriceAlerts
{
    public abstract class PriceAlertsTabViewBase<TViewModel> : TabFragment<TViewModel>
        where TViewModel : class, IPriceAlertsTabViewModel
    {
        private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.progressBar);
        protected override int LayoutId => Resource.Layout.price_alerts_list;
        private DecoratedRecyclerView RecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.recyclerView);
        private ConstraintLayout CantEditNotification => FindViewById<ConstraintLayout>(Resource.Id.cantEditPriceAlertNotification);
        private TextView CantEditNotificationText => FindViewById<TextView>(Resource.Id.cantEditPriceAlertNotificationText);
        private TextView EmptyListTextView => FindViewById<TextView>(Resource.Id.empty_message_text);

        protected override void CreateBindings(Android.Views.View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseFragment<TViewModel>, TViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindHeaderContext(RecyclerView, vm => vm)
                .BindItemsSource(RecyclerView, vm => vm.ListViewModel.Items)
                .BindFooterContext(RecyclerView, vm => vm.ListViewModel)
                .BindInvertedVisibility(RecyclerView, vm => vm.ListViewModel.LoadingStatusViewModel.IsLoading)
                .BindVisibility(ProgressBar, vm => vm.ListViewModel.LoadingStatusViewModel.IsLoading)
                .BindText(CantEditNotificationText, vm => vm.TabInfoMessage)
                .BindOneWay(CantEditNotification, (v, message) => v.Visibility = ((string.IsNullOrEmpty(message)).ToInvertedViewState()), vm => vm.TabInfoMessage)
                .BindVisibility(EmptyListTextView, new AndNotValueCombiner(), vm => vm.ListViewModel.IsListEmpty, vm => vm.ListViewModel.LoadingStatusViewModel.IsLoading);
        }

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            RecyclerView.SetHeaderViewHolderCreator((itemView, context) => new PriceAlertsHeaderRecyclerViewHolder(itemView, context));
            RecyclerView.SetFooterViewHolderCreator((itemView, context) => new PriceAlertsFooterRecyclerViewHolder(itemView, context));
            RecyclerView.SetViewHolderCreator((itemView, context) => new PriceAlertsRecyclerViewHolder(itemView, context));
        }

        protected override void Localize(Android.Views.View view)
        {
            base.Localize(view);

            // The empty-state message joins two localized sentences with a single space.
            EmptyListTextView.Text = MobileStrings.EmptyStateBasic + " " + MobileStrings.TapButtonToCreatePriceAlert;
        }
    }
}
