/*
 * Lists the open positions of a strategy or follower in a recycler view, using the shared
 * copy_list_item rows. OnLayoutCreated sets that template and a PositionViewHolder for each row.
 * CreateBindings binds the rows to Positions and the small progress bar to IsLoading. Rows are
 * bound straight to ICIdPosition objects and have no click binding.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Domain.Copy.Positions;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.ViewModels.Apps.CopyApp.Positions;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Positions
{
    /// <summary>
    /// The open positions of a strategy or follower, one row a position.
    /// </summary>
    public class CopyPositionsTabView : TabFragment<ICopyPositionsTabViewModel>
    {
        protected override int LayoutId => Resource.Layout.copy_list_tab_view;

        private DecoratedRecyclerView ItemsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.copyListRecyclerView);
        private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.copyListProgressBar);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            ItemsRecyclerView.SetItemTemplateSelector(new MvxDefaultTemplateSelector(Resource.Layout.copy_list_item));
            ItemsRecyclerView.SetViewHolderCreator((itemView, context) => new PositionViewHolder(itemView, context));
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ICopyPositionsTabViewModel>, ICopyPositionsTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindItemsSource(ItemsRecyclerView, vm => vm.Positions)
                .BindVisibility(ProgressBar, vm => vm.IsLoading);
        }

        /// <summary>
        /// Each row binds to the position itself and builds both texts in converters, so each text
        /// is computed from the whole position object.
        /// </summary>
        private sealed class PositionViewHolder : BaseRecyclerViewHolder<ICIdPosition>
        {
            public PositionViewHolder(View view, IAndroidBindingContext context) : base(view, context)
            {
            }

            protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<ICIdPosition>, ICIdPosition> bindingSet)
            {
                base.CreateBindings(view, bindingSet);

                // The title joins symbol name, side and volume, for example "EURUSD Buy 10000".
                // The value joins entry price and gross profit in their default ToString form, for
                // example "1.085 12.5".
                bindingSet.BindText(FindViewById<TextView>(Resource.Id.copyListItemTitleTextView), p => p, p => $"{p.SymbolInfo.Name} {p.TradeSide} {p.Volume}")
                    .BindText(FindViewById<TextView>(Resource.Id.copyListItemValueTextView), p => p, p => $"{p.EntryPrice} {p.GrossProfit}");
            }
        }
    }
}
