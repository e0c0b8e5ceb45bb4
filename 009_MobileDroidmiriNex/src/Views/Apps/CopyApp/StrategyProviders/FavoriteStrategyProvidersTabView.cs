/*
 * The favourites tab of the strategy list, built on the strategy_providers_tab_view layout.
 * OnLayoutCreated hides that layout's search box and load-more button and builds each row from
 * strategy_provider_item as a StrategyProviderItemViewHolder. CreateBindings binds the rows, the
 * progress bar and the empty hint, whose fixed localized text asks the user to tap the star.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.StrategyProviders
{
    /// <summary>
    /// The favourites tab: the starred strategies as the strategies tab lists them, or the hint to star one.
    /// </summary>
    public class FavoriteStrategyProvidersTabView : TabFragment<IFavoriteStrategyProvidersTabViewModel>
    {
        protected override int LayoutId => Resource.Layout.strategy_providers_tab_view;

        private DecoratedRecyclerView StrategiesRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.strategyProvidersRecyclerView);
        private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.strategyProvidersProgressBar);
        private TextView EmptyTextView => FindViewById<TextView>(Resource.Id.strategyProvidersEmptyTextView);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // The layout includes these two controls but this tab does not use them, so they are
            // set to Gone and take no space.
            FindViewById<View>(Resource.Id.strategyProvidersSearchEditText).Visibility = ViewStates.Gone;
            FindViewById<View>(Resource.Id.strategyProvidersLoadMoreButton).Visibility = ViewStates.Gone;
            StrategiesRecyclerView.SetItemTemplateSelector(new MvxDefaultTemplateSelector(Resource.Layout.strategy_provider_item));
            StrategiesRecyclerView.SetViewHolderCreator((itemView, context) => new StrategyProviderItemViewHolder(itemView, context));
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IFavoriteStrategyProvidersTabViewModel>, IFavoriteStrategyProvidersTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The empty hint's visibility follows IsListEmpty alone, independent of IsLoading, so
            // the two are shown or hidden separately.
            bindingSet.BindItemsSource(StrategiesRecyclerView, vm => vm.StrategyProviders)
                .BindVisibility(ProgressBar, vm => vm.IsLoading)
                .BindVisibility(EmptyTextView, vm => vm.IsListEmpty);
            EmptyTextView.Text = LocalizedStrings.MobileStrings.TapOnTheStarIconToAddStrategyToFavorites;
        }
    }
}
