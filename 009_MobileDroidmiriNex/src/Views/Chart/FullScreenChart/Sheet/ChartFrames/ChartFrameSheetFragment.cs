using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.ChartFrames;

/// <summary>
/// The full-screen chart's period and date range sheet: the favourite periods and the date ranges, each row
/// selecting its item; the selected ones are marked. "All periods" opens the period selector page; "Go to date" asks
/// for a date and time and moves the chart there.
/// </summary>
public sealed class ChartFrameSheetFragment : BaseBottomSheetFragment<IChartFrameSheetViewModel>
{
	protected override int LayoutId => Resource.Layout.chart_frame_sheet;

	private DecoratedRecyclerView PeriodsRecyclerView => View!.FindViewById<DecoratedRecyclerView>(Resource.Id.chart_frame_sheet_periods)!;
	private DecoratedRecyclerView DateRangesRecyclerView => View!.FindViewById<DecoratedRecyclerView>(Resource.Id.chart_frame_sheet_date_ranges)!;
	private TextView AllPeriodsTextView => View!.FindViewById<TextView>(Resource.Id.chart_frame_sheet_all_periods)!;
	private TextView GoToDateTextView => View!.FindViewById<TextView>(Resource.Id.chart_frame_sheet_go_to_date)!;

	protected override View CreateToolbarTitleView() => string.Empty.ToTextView(Context!);

	protected override View CreateToolbarRightView() => new View(Context);

	protected override void Localize(View view)
	{
		base.Localize(view);

		AllPeriodsTextView.Text = MobileStrings.AllPeriods;
		GoToDateTextView.Text = MobileStrings.GoToDate;
	}

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IChartFrameSheetViewModel>, IChartFrameSheetViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		PeriodsRecyclerView.SetViewHolderCreator((itemView, context) => new ChartFramePeriodItemViewHolder(itemView, context));
		DateRangesRecyclerView.SetViewHolderCreator((itemView, context) => new ChartFrameDateRangeItemViewHolder(itemView, context));

		bindingSet
			.BindItemsSource(PeriodsRecyclerView, vm => vm.Periods.Items)
			.BindClick(AllPeriodsTextView, vm => vm.Periods.BrowsePeriodsItem.ClickCommand)
			.BindItemsSource(DateRangesRecyclerView, vm => vm.DateRanges.Items)
			.BindClick(GoToDateTextView, vm => vm.DateRanges.GoToCalendarCommand);
	}
}

/// <summary>
/// A favourite period row: its title, marked while selected; a tap selects it.
/// </summary>
public sealed class ChartFramePeriodItemViewHolder : BaseRecyclerViewHolder<IFavoriteChartFramePeriodViewModel>
{
	public ChartFramePeriodItemViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
	{
	}

	private TextView TitleTextView => FindViewById<TextView>(Resource.Id.chart_frame_item_title)!;
	private View SelectedView => FindViewById<View>(Resource.Id.chart_frame_item_selected)!;

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IFavoriteChartFramePeriodViewModel>, IFavoriteChartFramePeriodViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		bindingSet
			.BindText(TitleTextView, vm => vm.Title)
			.BindVisibility(SelectedView, vm => vm.IsSelected)
			.BindClick(view, vm => vm.ClickCommand);
	}
}

/// <summary>
/// A date range row: its title, marked while selected; a tap selects it.
/// </summary>
public sealed class ChartFrameDateRangeItemViewHolder : BaseRecyclerViewHolder<IChartFrameDateRangeViewModel>
{
	public ChartFrameDateRangeItemViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
	{
	}

	private TextView TitleTextView => FindViewById<TextView>(Resource.Id.chart_frame_item_title)!;
	private View SelectedView => FindViewById<View>(Resource.Id.chart_frame_item_selected)!;

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IChartFrameDateRangeViewModel>, IChartFrameDateRangeViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		bindingSet
			.BindText(TitleTextView, vm => vm.Title)
			.BindVisibility(SelectedView, vm => vm.IsSelected)
			.BindClick(view, vm => vm.ClickCommand);
	}
}
