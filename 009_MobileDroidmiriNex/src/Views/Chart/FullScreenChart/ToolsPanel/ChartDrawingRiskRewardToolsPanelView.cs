using Android.Content;
using Android.Runtime;
using Android.Util;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings.RiskReward;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.ToolsPanel;

/// <summary>
/// The tools panel of the risk/reward drawing selected on the full-screen chart: its order, calculation and drawing
/// settings sheets (each button opens its sheet, or closes it when open), placing the order it describes and removing it.
/// </summary>
[Register("mirinex.ChartDrawingRiskRewardToolsPanelView")]
public sealed class ChartDrawingRiskRewardToolsPanelView : BindableView<ChartDrawingRiskRewardToolsPanelView, IChartDrawingRiskRewardToolsPanelViewModel>
{
	public ChartDrawingRiskRewardToolsPanelView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
	{
	}

	protected override int LayoutId => Resource.Layout.view_chart_risk_reward_tools_panel;

	protected override void CreateBindings(BindingDescriptionSet<ChartDrawingRiskRewardToolsPanelView, IChartDrawingRiskRewardToolsPanelViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		bindingSet
			.BindClick(FindViewById(Resource.Id.risk_reward_tools_panel_order_settings)!, vm => vm.OrderSettingsCommand)
			.BindClick(FindViewById(Resource.Id.risk_reward_tools_panel_calculation_settings)!, vm => vm.CalculationSettingsCommand)
			.BindClick(FindViewById(Resource.Id.risk_reward_tools_panel_drawing_settings)!, vm => vm.DrawingSettingsCommand)
			.BindClick(FindViewById(Resource.Id.risk_reward_tools_panel_place_order)!, vm => vm.PlaceOrderCommand)
			.BindClick(FindViewById(Resource.Id.risk_reward_tools_panel_remove)!, vm => vm.RemoveCommand);
	}
}
