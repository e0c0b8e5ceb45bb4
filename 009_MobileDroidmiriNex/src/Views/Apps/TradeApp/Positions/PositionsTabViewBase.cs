/*
 * Shared base for positions tab fragments. It uses the common PositionsTabView layout and wires
 * two alternative lists to the same view model: a flat list over Positions and an expandable list
 * over AggregatedPositions. Each list has a header and a footer whose context is the whole view
 * model. Each list's visibility follows its own flag, mapped to Visible or Gone. A progress bar
 * follows the loading status, and an empty-state text follows IsListEmpty. Derived classes only
 * supply the view model type.
 */
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Bindings;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Positions;
using Android.Views;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions;

public abstract class PositionsTabViewBase<TViewModel> : TabFragment<TViewModel>
    where TViewModel : class, IPositionsTabViewModel
{
    public override InflatePriority InflatePriority => InflatePriority.SecondTab;

    protected override int LayoutId => Resource.Layout.PositionsTabView;

    private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.SmallProgressBar);
    private DecoratedRecyclerView NonAggregatedPositionsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.NonAggregatedPositionsRecyclerView);
    private DecoratedExpandableRecyclerView AggregatedPositionsRecyclerView => FindViewById<DecoratedExpandableRecyclerView>(Resource.Id.PositionsAggregatedRecyclerView);
    private TextView EmptyListTextView => FindViewById<TextView>(Resource.Id.EmptyListTextView);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<TViewModel>, TViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // Holder creators are registered here, before the items source is bound below. Flat rows
        // use PositionsRecyclerViewHolder with false as its third argument.
        NonAggregatedPositionsRecyclerView.SetViewHolderCreator((itemView, context) => new PositionsRecyclerViewHolder(itemView, context, false))
            .SetHeaderViewHolderCreator((itemView, context) => new PositionsHeaderRecyclerViewHolder(itemView, context))
            .SetFooterViewHolderCreator((itemView, context) => new PositionsFooterRecyclerViewHolder(itemView, context));

        bindingSet
            .BindHeaderContext(NonAggregatedPositionsRecyclerView, vm => vm)
            .BindItemsSource(NonAggregatedPositionsRecyclerView, vm => vm.Positions)
            .BindFooterContext(NonAggregatedPositionsRecyclerView, vm => vm);

        // TrueToVisibleFalseToGoneConverter maps false to Gone rather than Invisible, so the
        // hidden list takes no layout space.
        bindingSet.Bind(NonAggregatedPositionsRecyclerView).ForTargetBindingFactory(v => new ViewVisibilityBinding(v)).To(vm => vm.IsShowingPositionsTableView).WithConversion(TrueToVisibleFalseToGoneConverter.Instance);

        // The aggregated list registers no single item holder creator. Its rows are chosen by
        // PositionItemTemplateSelector, typed on object.
        AggregatedPositionsRecyclerView.SetHeaderViewHolderCreator((itemView, context) => new PositionsHeaderRecyclerViewHolder(itemView, context))
            .SetFooterViewHolderCreator((itemView, context) => new PositionsFooterRecyclerViewHolder(itemView, context))
            .SetItemTemplateSelector(new PositionItemTemplateSelector<object>());

        // BindExpandableItemsSource is used here instead of BindItemsSource, matching the
        // expandable recycler view.
        bindingSet
            .BindHeaderContext(AggregatedPositionsRecyclerView, vm => vm)
            .BindExpandableItemsSource(AggregatedPositionsRecyclerView, vm => vm.AggregatedPositions)
            .BindFooterContext(AggregatedPositionsRecyclerView, vm => vm);

        bindingSet.Bind(AggregatedPositionsRecyclerView).ForTargetBindingFactory(v => new ViewVisibilityBinding(v)).To(vm => vm.IsShowingAggregatedPositions).WithConversion(TrueToVisibleFalseToGoneConverter.Instance);

        // The progress bar and the empty-state text use BindVisibility directly, unlike the two
        // lists, which go through a ViewVisibilityBinding and a converter.
        bindingSet.BindVisibility(ProgressBar, vm => vm.LoadingStatusViewModel.IsLoading);
        bindingSet.BindVisibility(EmptyListTextView, vm => vm.IsListEmpty);
    }

    protected override void Localize(View view)
    {
        base.Localize(view);
        // Two localized strings are joined with a single space. For example, "No items." and "Tap
        // the button." become "No items. Tap the button."
        EmptyListTextView.Text = $"{MobileStrings.EmptyStateBasic} {MobileStrings.TapButtonToOpenPosition}";
    }
}
