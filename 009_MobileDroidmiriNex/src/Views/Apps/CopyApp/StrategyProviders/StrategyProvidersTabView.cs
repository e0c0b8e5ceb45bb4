/*
 * Shows the strategy provider list with its toolbar, search, empty and paging states.
 * OnLayoutCreated configures how the recycler creates its rows. Prebind rebuilds the toolbar
 * buttons from the view model each time a view model is bound. CreateBindings wires the list, the
 * visibility flags, the two-way search text and the load-more command. The toolbar is built by
 * hand rather than bound, so it reflects the items as they were at Prebind time.
 */
using System.Linq;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.StrategyProviders
{
    /// <summary>
    /// The strategies tab: its toolbar items as text buttons (a menu's items each as one), the search field while search
    /// is on, the strategy list and the load-more button.
    /// </summary>
    public class StrategyProvidersTabView : TabFragment<IStrategyProvidersTabViewModel>
    {
        protected override int LayoutId => Resource.Layout.strategy_providers_tab_view;

        private LinearLayout ToolbarItemsContainer => FindViewById<LinearLayout>(Resource.Id.strategyProvidersToolbarItems);
        private EditText SearchEditText => FindViewById<EditText>(Resource.Id.strategyProvidersSearchEditText);
        private DecoratedRecyclerView StrategiesRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.strategyProvidersRecyclerView);
        private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.strategyProvidersProgressBar);
        private TextView EmptyTextView => FindViewById<TextView>(Resource.Id.strategyProvidersEmptyTextView);
        private Button LoadMoreButton => FindViewById<Button>(Resource.Id.strategyProvidersLoadMoreButton);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // Each row is inflated from strategy_provider_item and driven by a
            // StrategyProviderItemViewHolder. This is set up before CreateBindings binds the items
            // source.
            StrategiesRecyclerView.SetItemTemplateSelector(new MvxDefaultTemplateSelector(Resource.Layout.strategy_provider_item));
            StrategiesRecyclerView.SetViewHolderCreator((itemView, context) => new StrategyProviderItemViewHolder(itemView, context));
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IStrategyProvidersTabViewModel>, IStrategyProvidersTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindItemsSource(StrategiesRecyclerView, vm => vm.StrategyProviders)
                .BindVisibility(ProgressBar, vm => vm.IsLoading)
                .BindVisibility(EmptyTextView, vm => vm.IsListEmpty)
                .BindVisibility(SearchEditText, vm => vm.SearchViewModel.IsSearchVisible)
                .BindText(SearchEditText, vm => vm.SearchViewModel.SearchText, BindingMode.TwoWay)
                .BindVisibility(LoadMoreButton, vm => vm.FooterViewModel.CanLoadMore)
                .BindClickAndEnability(LoadMoreButton, vm => vm.LoadMoreCommand);
            // These labels are fixed strings, set once per bind rather than bound.
            EmptyTextView.Text = LocalizedStrings.MobileStrings.StrategyProvidersTabView_NoStrategiesFound;
            LoadMoreButton.Text = LocalizedStrings.MobileStrings.SeeMore;
        }

        /// <summary>
        /// The toolbar's buttons are made from the view model's items before the bindings apply.
        /// </summary>
        public override BindMode Prebind(IStrategyProvidersTabViewModel viewModel)
        {
            // Clearing first keeps a rebind from stacking a second set of buttons.
            ToolbarItemsContainer.RemoveAllViews();
            // A menu contributes its items, and any other item stands for itself. For example, a
            // plain item followed by a menu of two items gives three candidates, in that order.
            var items = viewModel.TabToolbarItemViewModelCollection
                .SelectMany(item => item is IToolbarMenuViewModel menu ? menu.MenuItems : new[] { item });
            // Items that are hidden or have no command get no button. Visibility is read only
            // here, so a later change neither adds nor removes a button.
            foreach (var item in items.Where(item => item.IsVisible && item.Command != null))
            {
                var button = new TextView(Context) { Text = item.Title };
                button.Click += (_, _) =>
                {
                    // CanExecute is checked at click time, so the button stays clickable but does
                    // nothing while its command cannot run.
                    if (item.Command.CanExecute())
                        item.Command.Execute();
                };
                ToolbarItemsContainer.AddView(button);
            }
            return base.Prebind(viewModel);
        }
    }
}
