/*
 * Builds the drawings sheet from one binding chain. Six tab buttons send select commands, and
 * every drawing button sends its own add command. Six group panels each show only while
 * SelectedDrawingGroup equals their group, and since each compares against a different group, at
 * most one panel shows at a time.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet;

/// <summary>
/// The full-screen chart's drawings sheet: a tab per drawing group, and the selected group's drawings; tapping one adds
/// it to the chart. The risk/reward tab shows only where the view model offers it.
/// </summary>
[Register("mirinex.ChartDrawingsSheetView")]
public sealed class ChartDrawingsSheetView : BindableView<ChartDrawingsSheetView, IChartDrawingsSheetViewModel>
{
	/// <summary>
	/// Android calls the (Context, IAttributeSet) constructor when inflating this view from XML,
	/// and the Register attribute gives the Java name used there.
	/// </summary>
	public ChartDrawingsSheetView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
	{
	}

	/// <summary>
	/// The layout must contain every id bound below, because each one is looked up with
	/// FindViewById(...)! and assumed present.
	/// </summary>
	protected override int LayoutId => Resource.Layout.view_chart_drawings_sheet;

	protected override void CreateBindings(BindingDescriptionSet<ChartDrawingsSheetView, IChartDrawingsSheetViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		// The lookups run once, while the bindings are built. The risk/reward tab button carries
		// two bindings: its click and its visibility from IsRiskRewardVisible. Hiding that tab
		// does not by itself hide the risk/reward panel, whose visibility follows
		// SelectedDrawingGroup alone. Which panel holds which add button is set by the layout, not
		// by the order of this chain.
		bindingSet
			.BindClick(FindViewById(Resource.Id.drawings_sheet_group_lines)!, vm => vm.SelectLinesGroupCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_group_price_advisors)!, vm => vm.SelectPriceAdvisorsGroupCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_group_figures)!, vm => vm.SelectFiguresGroupCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_group_fibonacci)!, vm => vm.SelectFibonacciGroupCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_group_icons)!, vm => vm.SelectIconsGroupCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_group_risk_reward)!, vm => vm.SelectRiskRewardGroupCommand)
			.BindVisibility(FindViewById(Resource.Id.drawings_sheet_lines)!, vm => vm.SelectedDrawingGroup, group => group == SelectedDrawingGroup.Lines)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_horizontal_line)!, vm => vm.AddHorizontalLineCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_vertical_line)!, vm => vm.AddVerticalLineCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_trend_line)!, vm => vm.AddTrendLineCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_ray)!, vm => vm.AddRayCommand)
			.BindVisibility(FindViewById(Resource.Id.drawings_sheet_price_advisors)!, vm => vm.SelectedDrawingGroup, group => group == SelectedDrawingGroup.PriceAdvisors)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_pitchfork_andrews)!, vm => vm.AddPitchforkAndrewsCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_pitchfork_schiff)!, vm => vm.AddPitchforkSchiffCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_pitchfork_modified_schiff)!, vm => vm.AddPitchforkModifiedSchiffCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_fibonacci_arc)!, vm => vm.AddFibonacciArcCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_fibonacci_fan)!, vm => vm.AddFibonacciFanCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_fibonacci_timezones)!, vm => vm.AddFibonacciTimezonesCommand)
			.BindVisibility(FindViewById(Resource.Id.drawings_sheet_figures)!, vm => vm.SelectedDrawingGroup, group => group == SelectedDrawingGroup.Figures)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_rectangle)!, vm => vm.AddRectangleCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_text)!, vm => vm.AddTextCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_ellipse)!, vm => vm.AddEllipseCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_arrow_line)!, vm => vm.AddArrowLineCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_triangle)!, vm => vm.AddTriangleCommand)
			.BindVisibility(FindViewById(Resource.Id.drawings_sheet_fibonacci)!, vm => vm.SelectedDrawingGroup, group => group == SelectedDrawingGroup.Fibonacci)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_fibonacci_retracement)!, vm => vm.AddFibonacciRetracementCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_fibonacci_expansion)!, vm => vm.AddFibonacciExpansionCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_equidistant_price_channel)!, vm => vm.AddEquidistantPriceChannelCommand)
			.BindVisibility(FindViewById(Resource.Id.drawings_sheet_risk_reward)!, vm => vm.SelectedDrawingGroup, group => group == SelectedDrawingGroup.RiskReward)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_risk_reward_risk_buy)!, vm => vm.AddRiskRewardRiskBuyCommand)
			.BindClick(FindViewById(Resource.Id.drawings_sheet_add_risk_reward_risk_sell)!, vm => vm.AddRiskRewardRiskSellCommand)
			.BindVisibility(FindViewById(Resource.Id.drawings_sheet_group_risk_reward)!, vm => vm.IsRiskRewardVisible);
	}
}
