using System;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

namespace Mobile.Droid.miriNex.Views.Chart.Indicators.AddIndicator;

/// <summary>
/// The page that adds an indicator: a filter field; without filter text the indicators grouped by kind (a group
/// expands to its indicators), with it the indicators whose names match. Tapping an indicator adds it to the chart.
/// </summary>
public class AddIndicatorView : BaseFullScreenFragment<IAddIndicatorViewModel>
{
	protected override int LayoutId => Resource.Layout.add_indicator_view;

	private EditText FilterEditText => View!.FindViewById<EditText>(Resource.Id.add_indicator_filter)!;
	private DecoratedExpandableRecyclerView GroupedRecyclerView => View!.FindViewById<DecoratedExpandableRecyclerView>(Resource.Id.add_indicator_grouped)!;
	private DecoratedRecyclerView FilteredRecyclerView => View!.FindViewById<DecoratedRecyclerView>(Resource.Id.add_indicator_filtered)!;

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IAddIndicatorViewModel>, IAddIndicatorViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		GroupedRecyclerView.SetItemTemplateSelector(new AddIndicatorTemplateSelector());
		FilteredRecyclerView.SetViewHolderCreator((itemView, context) => new AddIndicatorItemViewHolder(itemView, context));

		bindingSet
			.BindText(FilterEditText, vm => vm.FilterText, BindingMode.TwoWay)
			.BindExpandableItemsSource(GroupedRecyclerView, vm => vm.GroupedIndicators)
			.BindVisibility(GroupedRecyclerView, vm => vm.IsGroupedListVisible)
			.BindItemsSource(FilteredRecyclerView, vm => vm.FilteredIndicators)
			.BindVisibility(FilteredRecyclerView, vm => vm.IsFilteredListVisible);
	}
}

/// <summary>
/// Group rows and indicator rows of the grouped indicator list.
/// </summary>
public class AddIndicatorTemplateSelector : IExtendedTemplateSelector
{
	private const int GroupTypeId = 0;
	private const int IndicatorTypeId = 1;

	public int GetItemViewType(object forItemObject) => forItemObject is IAddIndicatorGroupViewModel ? GroupTypeId : IndicatorTypeId;

	public int GetItemLayoutId(int fromViewType) => Resource.Layout.add_indicator_item;

	public Func<View, IAndroidBindingContext, RecyclerViewHolder> GetViewHolderCreator(int viewType) =>
		viewType == GroupTypeId
			? (view, context) => new AddIndicatorGroupViewHolder(view, context)
			: (view, context) => new AddIndicatorItemViewHolder(view, context);
}

/// <summary>
/// A kind of indicators: its name; a tap shows or hides its indicators.
/// </summary>
public class AddIndicatorGroupViewHolder : BaseRecyclerViewHolder<IAddIndicatorGroupViewModel>
{
	public AddIndicatorGroupViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
	{
	}

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IAddIndicatorGroupViewModel>, IAddIndicatorGroupViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		bindingSet
			.BindText(FindViewById<TextView>(Resource.Id.add_indicator_item_name)!, vm => vm.Name)
			.BindClick(view, vm => vm.ToggleIsExpandedCommand);
	}
}

/// <summary>
/// An indicator: its name; a tap adds it to the chart.
/// </summary>
public class AddIndicatorItemViewHolder : BaseRecyclerViewHolder<IIndicatorItemViewModelBase>
{
	public AddIndicatorItemViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
	{
	}

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IIndicatorItemViewModelBase>, IIndicatorItemViewModelBase> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		bindingSet
			.BindText(FindViewById<TextView>(Resource.Id.add_indicator_item_name)!, vm => vm.Name)
			.BindClick(view, vm => vm.SelectCommand);
	}
}
