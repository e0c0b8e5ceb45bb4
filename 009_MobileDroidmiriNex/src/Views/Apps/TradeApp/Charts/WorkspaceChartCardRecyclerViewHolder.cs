using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart;
using Mobile.ViewModels.Apps.TradeApp.Charts;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Charts;

/// <summary>
/// A workspace chart card: its title, its period button (a tap switches among the favourites, a long tap opens the
/// period selector page) and its embedded chart; a tap opens the chart full screen.
/// </summary>
public class WorkspaceChartCardRecyclerViewHolder : BaseRecyclerViewHolder<IWorkspaceChartCardViewModel>
{
	private TextView TitleTextView => FindViewById<TextView>(Resource.Id.chart_card_title)!;
	private EmbeddedChartTopButtonsView TopButtonsView => FindViewById<EmbeddedChartTopButtonsView>(Resource.Id.chart_card_top_buttons)!;
	private EmbeddedChartView ChartView => FindViewById<EmbeddedChartView>(Resource.Id.chart_card_chart)!;

	public WorkspaceChartCardRecyclerViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
	{
	}

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IWorkspaceChartCardViewModel>, IWorkspaceChartCardViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		bindingSet
			.BindText(TitleTextView, vm => vm.Title)
			.BindDataContext(TopButtonsView, vm => vm.ChartViewModel)
			.BindDataContext(ChartView, vm => vm.ChartViewModel.ChartViewModel)
			.BindClick(view, vm => vm.ChartViewModel.ShowFullScreenChartCommand);
	}
}
