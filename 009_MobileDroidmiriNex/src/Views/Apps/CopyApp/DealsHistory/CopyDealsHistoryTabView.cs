/*
 * Lists the deals of a strategy or follower in a recycler view. OnLayoutCreated gives every row
 * the copy_list_item layout and a DealViewHolder. CreateBindings binds the rows to Items, the
 * small progress bar to the loading status, and the header to the realized P&L caption and amount
 * combined into one string. Each row shows the symbol and side and the net P&L, and opens the
 * deal's details when tapped.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Combiners;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.DealsHistory
{
    /// <summary>
    /// The deals of a strategy or follower, one row a deal, with the realized profit above them.
    /// </summary>
    public class CopyDealsHistoryTabView : TabFragment<ICopyDealsHistoryTabViewModel>
    {
        protected override int LayoutId => Resource.Layout.copy_list_tab_view;

        private DecoratedRecyclerView ItemsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.copyListRecyclerView);
        private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.copyListProgressBar);
        private TextView HeaderTextView => FindViewById<TextView>(Resource.Id.copyListHeaderTextView);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // One template serves every item, so all rows share copy_list_item and its two text
            // views.
            ItemsRecyclerView.SetItemTemplateSelector(new MvxDefaultTemplateSelector(Resource.Layout.copy_list_item));
            ItemsRecyclerView.SetViewHolderCreator((itemView, context) => new DealViewHolder(itemView, context));
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ICopyDealsHistoryTabViewModel>, ICopyDealsHistoryTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The combiner receives RealizedPLCaption and RealizedPLFormatted in that order, and
            // its result is written to the header's Text.
            bindingSet.BindItemsSource(ItemsRecyclerView, vm => vm.Items)
                .BindVisibility(ProgressBar, vm => vm.LoadingStatusViewModel.IsLoading)
                .BindOneWayCombining(HeaderTextView, (v, text) => v.Text = text, new RealizedPLCombiner(), vm => vm.RealizedPLCaption, vm => vm.RealizedPLFormatted);
        }

        /// <summary>The header's text: the caption, then the realised P&amp;L of the listed deals.</summary>
        private sealed class RealizedPLCombiner : ValueCombiner<string, string, string>
        {
            /// <summary>
            /// A caption "Realized" and an amount "125.40" give "Realized 125.40". A null argument
            /// becomes empty in the interpolation, leaving the other value and a space.
            /// </summary>
            protected override string Convert(string caption, string amount) => $"{caption} {amount}";
        }

        private sealed class DealViewHolder : BaseRecyclerViewHolder<ICopyDealViewModel>
        {
            public DealViewHolder(View view, IAndroidBindingContext context) : base(view, context)
            {
            }

            protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<ICopyDealViewModel>, ICopyDealViewModel> bindingSet)
            {
                base.CreateBindings(view, bindingSet);

                // Binding the item itself lets one converter read both SymbolName and Side:
                // "EURUSD" and "Buy" give "EURUSD Buy". The row's click and enabled state follow
                // ShowDetailsCommand.
                bindingSet.BindText(FindViewById<TextView>(Resource.Id.copyListItemTitleTextView), d => d, d => $"{d.SymbolName} {d.Side}")
                    .BindText(FindViewById<TextView>(Resource.Id.copyListItemValueTextView), d => d.NetPLFormatted)
                    .BindClickAndEnability(ItemView, d => d.ShowDetailsCommand);
            }
        }
    }
}
