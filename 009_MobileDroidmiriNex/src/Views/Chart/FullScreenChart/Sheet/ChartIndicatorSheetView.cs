/*
 * Binds the indicator sheet's recently used list and two buttons. Each list row is a
 * RecentlyUsedIndicatorViewHolder bound to one IChartRecentlyUsedIndicatorViewModel.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator;
using Mobile.ViewModels.Chart.IndicatorList.Menu;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet;

/// <summary>
/// The full-screen chart's indicator sheet: the recently used indicators (a tap adds one), and the buttons that open
/// the add-indicator page and the chart's indicator list.
/// </summary>
[Register("mirinex.ChartIndicatorSheetView")]
public sealed class ChartIndicatorSheetView : BindableView<ChartIndicatorSheetView, IChartIndicatorSheetViewModel>
{
	public ChartIndicatorSheetView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
	{
	}

	protected override int LayoutId => Resource.Layout.view_chart_indicator_sheet;

	/// <summary>
	/// These lookups run on every read and assume the ids exist in view_chart_indicator_sheet.
	/// </summary>
	private DecoratedRecyclerView RecentlyUsedRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.view_chart_indicator_sheet_recently_used)!;
	private View AddIndicatorButton => FindViewById(Resource.Id.view_chart_indicator_sheet_add)!;
	private View IndicatorsButton => FindViewById(Resource.Id.view_chart_indicator_sheet_list)!;

	protected override void CreateBindings(BindingDescriptionSet<ChartIndicatorSheetView, IChartIndicatorSheetViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		// The list has only one row kind, so it gets one holder creator instead of a template
		// selector, and every item becomes a RecentlyUsedIndicatorViewHolder.
		RecentlyUsedRecyclerView.SetViewHolderCreator((itemView, context) => new RecentlyUsedIndicatorViewHolder(itemView, context));

		// RecentlyUsedIndicators feeds the list; the two buttons only send commands.
		bindingSet
			.BindItemsSource(RecentlyUsedRecyclerView, vm => vm.RecentlyUsedIndicators)
			.BindClick(AddIndicatorButton, vm => vm.AddIndicatorCommand)
			.BindClick(IndicatorsButton, vm => vm.ShowIndicatorsCommand);
	}
}

/// <summary>
/// A recently used indicator: its name; a tap adds it to the chart.
/// </summary>
public class RecentlyUsedIndicatorViewHolder : BaseRecyclerViewHolder<IChartRecentlyUsedIndicatorViewModel>
{
	/// <summary>
	/// Created through the creator set in ChartIndicatorSheetView.
	/// </summary>
	public RecentlyUsedIndicatorViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
	{
	}

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IChartRecentlyUsedIndicatorViewModel>, IChartRecentlyUsedIndicatorViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		// The click goes on the whole row view, not just the name text, so a tap anywhere on the
		// row runs SelectCommand.
		bindingSet
			.BindText(FindViewById<TextView>(Resource.Id.add_indicator_item_name)!, vm => vm.Name)
			.BindClick(view, vm => vm.SelectCommand);
	}
}
