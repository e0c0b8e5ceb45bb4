/*
 * Lays out the phone full-screen chart page and ties every control to a path under
 * IPhoneFullScreenChartViewModel in one binding chain. Two view-model values drive what is on
 * screen. ChartToolsPanelViewModel.SelectedToolsPanel chooses between the two selected-drawing
 * tool panels, and ChartSheetViewModel.SelectedSheet chooses the sheet. Every panel and sheet gets
 * its data context whether shown or not, so switching only toggles visibility. The symbol, period
 * and four main buttons all send commands to ChartMainToolsPanelViewModel.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.Alerts;
using Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet;
using Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.SymbolSelector;
using Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Targets;
using Mobile.Droid.miriNex.Views.Chart.FullScreenChart.ToolsPanel;
using Mobile.ViewModels.Chart.FullScreenChart;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart;

/// <summary>
/// The full-screen chart page on a phone: a back button, the chart's symbol and period (tapping them opens the
/// symbol selector or the period and date range sheet), the alert banner, the chart, the main tools panel's buttons
/// and, below them, the sheet the chart has open (the Trading Central target's sheet too, which a tap on the target's level opens), and the
/// selected drawing's tools panel while a drawing is selected (a risk/reward drawing's own, with its order, calculation
/// and drawing settings sheets).
/// </summary>
public class PhoneFullScreenChartView : BaseFullScreenFragment<IPhoneFullScreenChartViewModel>
{
	/// <summary>
	/// Names the layout that must contain every id looked up below.
	/// </summary>
	protected override int LayoutId => Resource.Layout.full_screen_chart_view;

	/// <summary>
	/// Each of these properties searches View on every read. View! assumes the fragment's view
	/// exists, so reading one before the view is created or after it is gone throws
	/// NullReferenceException. The trailing ! assumes the id is found in the layout.
	/// </summary>
	private View BackButton => View!.FindViewById(Resource.Id.full_screen_chart_back)!;
	private TextView SymbolTextView => View!.FindViewById<TextView>(Resource.Id.full_screen_chart_symbol)!;
	private TextView PeriodTextView => View!.FindViewById<TextView>(Resource.Id.full_screen_chart_period)!;
	private AlertsPanelView AlertsPanel => View!.FindViewById<AlertsPanelView>(Resource.Id.full_screen_chart_alerts_panel)!;
	private ChartView ChartView => View!.FindViewById<ChartView>(Resource.Id.full_screen_chart_chart)!;
	private View PlotTypeButton => View!.FindViewById(Resource.Id.full_screen_chart_plot_type_button)!;
	private View IndicatorsButton => View!.FindViewById(Resource.Id.full_screen_chart_indicators_button)!;
	private View DrawingsButton => View!.FindViewById(Resource.Id.full_screen_chart_drawings_button)!;
	private View OptionsButton => View!.FindViewById(Resource.Id.full_screen_chart_options_button)!;
	/// <summary>
	/// Bound to ChartDrawingCoordinatesToolsPanelViewModel and shown only for
	/// SelectedToolsPanel.Drawing. RiskRewardToolsPanel below is the panel shown for
	/// SelectedToolsPanel.RiskReward.
	/// </summary>
	private ChartDrawingToolsPanelView DrawingToolsPanel => View!.FindViewById<ChartDrawingToolsPanelView>(Resource.Id.full_screen_chart_drawing_tools_panel)!;
	private ChartDrawingRiskRewardToolsPanelView RiskRewardToolsPanel => View!.FindViewById<ChartDrawingRiskRewardToolsPanelView>(Resource.Id.full_screen_chart_risk_reward_tools_panel)!;
	private FullScreenChartCalculationSettingsSheetView CalculationSettingsSheet => View!.FindViewById<FullScreenChartCalculationSettingsSheetView>(Resource.Id.full_screen_chart_calculation_settings_sheet)!;
	/// <summary>
	/// The order settings sheet and the risk/reward drawing settings sheet are the same
	/// DrawingParametersSheetView class, told apart only by id and data context.
	/// </summary>
	private DrawingParametersSheetView OrderSettingsSheet => View!.FindViewById<DrawingParametersSheetView>(Resource.Id.full_screen_chart_order_settings_sheet)!;
	private DrawingParametersSheetView RiskRewardDrawingSettingsSheet => View!.FindViewById<DrawingParametersSheetView>(Resource.Id.full_screen_chart_risk_reward_drawing_settings_sheet)!;
	private DrawingDetailsSheetView DrawingDetailsSheet => View!.FindViewById<DrawingDetailsSheetView>(Resource.Id.full_screen_chart_drawing_details_sheet)!;
	private DrawingCoordinatesSheetView DrawingCoordinatesSheet => View!.FindViewById<DrawingCoordinatesSheetView>(Resource.Id.full_screen_chart_drawing_coordinates_sheet)!;
	private ChartPlotTypeSheetView PlotTypeSheet => View!.FindViewById<ChartPlotTypeSheetView>(Resource.Id.full_screen_chart_plot_type_sheet)!;
	private ChartSymbolSelectorSheetView SymbolSelectorSheet => View!.FindViewById<ChartSymbolSelectorSheetView>(Resource.Id.full_screen_chart_symbol_selector_sheet)!;
	private ChartIndicatorSheetView IndicatorSheet => View!.FindViewById<ChartIndicatorSheetView>(Resource.Id.full_screen_chart_indicator_sheet)!;
	private ChartDrawingsSheetView DrawingsSheet => View!.FindViewById<ChartDrawingsSheetView>(Resource.Id.full_screen_chart_drawings_sheet)!;
	private ChartOptionsSheetView OptionsSheet => View!.FindViewById<ChartOptionsSheetView>(Resource.Id.full_screen_chart_options_sheet)!;
	private TradingCentralChartTargetSheetView TradingCentralTargetSheet => View!.FindViewById<TradingCentralChartTargetSheetView>(Resource.Id.full_screen_chart_trading_central_target_sheet)!;

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IPhoneFullScreenChartViewModel>, IPhoneFullScreenChartViewModel> bindingSet)
	{
		// The base fragment's bindings are added to the set before this page's own.
		base.CreateBindings(view, bindingSet);

		// The symbol and period text views each get two bindings, text shown and tap handled, so
		// they act as buttons. Each BindVisibility compares its enum with one member, and all the
		// members compared differ. So at most one sheet and at most one tool panel show at once,
		// and a value matching none of them hides them all. The back button and the four main
		// buttons have no visibility binding. Adding a sheet takes its view property, a
		// data-context binding and a visibility binding with its own ChartSheetKind.
		bindingSet
			.BindClick(BackButton, vm => vm.BackCommand)
			.BindText(SymbolTextView, vm => vm.ChartToolsPanelViewModel.ChartMainToolsPanelViewModel.SymbolName)
			.BindClick(SymbolTextView, vm => vm.ChartToolsPanelViewModel.ChartMainToolsPanelViewModel.ShowSymbolSelectorCommand)
			.BindText(PeriodTextView, vm => vm.ChartToolsPanelViewModel.ChartMainToolsPanelViewModel.ChartFramePeriodName)
			.BindClick(PeriodTextView, vm => vm.ChartToolsPanelViewModel.ChartMainToolsPanelViewModel.ShowChartFramesCommand)
			.BindDataContext(AlertsPanel, vm => vm.AlertsPanelViewModel)
			.BindDataContext(ChartView, vm => vm.ChartViewModel)
			.BindClick(PlotTypeButton, vm => vm.ChartToolsPanelViewModel.ChartMainToolsPanelViewModel.ShowPlotTypeCommand)
			.BindClick(IndicatorsButton, vm => vm.ChartToolsPanelViewModel.ChartMainToolsPanelViewModel.ShowIndicatorsCommand)
			.BindClick(DrawingsButton, vm => vm.ChartToolsPanelViewModel.ChartMainToolsPanelViewModel.ShowDrawingsCommand)
			.BindClick(OptionsButton, vm => vm.ChartToolsPanelViewModel.ChartMainToolsPanelViewModel.ShowOptionsCommand)
			.BindDataContext(DrawingToolsPanel, vm => vm.ChartToolsPanelViewModel.ChartDrawingCoordinatesToolsPanelViewModel)
			.BindVisibility(DrawingToolsPanel, vm => vm.ChartToolsPanelViewModel.SelectedToolsPanel, panel => panel == SelectedToolsPanel.Drawing)
			.BindDataContext(RiskRewardToolsPanel, vm => vm.ChartToolsPanelViewModel.ChartDrawingRiskRewardToolsPanelViewModel)
			.BindVisibility(RiskRewardToolsPanel, vm => vm.ChartToolsPanelViewModel.SelectedToolsPanel, panel => panel == SelectedToolsPanel.RiskReward)
			.BindDataContext(CalculationSettingsSheet, vm => vm.ChartSheetViewModel.CalculationSettingsSheetViewModel)
			.BindVisibility(CalculationSettingsSheet, vm => vm.ChartSheetViewModel.SelectedSheet, sheet => sheet == ChartSheetKind.RiskRewardCalculationSettings)
			.BindDataContext(OrderSettingsSheet, vm => vm.ChartSheetViewModel.OrderSettingsSheetViewModel)
			.BindVisibility(OrderSettingsSheet, vm => vm.ChartSheetViewModel.SelectedSheet, sheet => sheet == ChartSheetKind.RiskRewardOrderSettings)
			.BindDataContext(RiskRewardDrawingSettingsSheet, vm => vm.ChartSheetViewModel.RiskRewardDrawingSettingsSheetViewModel)
			.BindVisibility(RiskRewardDrawingSettingsSheet, vm => vm.ChartSheetViewModel.SelectedSheet, sheet => sheet == ChartSheetKind.RiskRewardDrawingSettings)
			.BindDataContext(DrawingDetailsSheet, vm => vm.ChartSheetViewModel.DrawingDetailsSheetViewModel)
			.BindVisibility(DrawingDetailsSheet, vm => vm.ChartSheetViewModel.SelectedSheet, sheet => sheet == ChartSheetKind.DrawingDetails)
			.BindDataContext(DrawingCoordinatesSheet, vm => vm.ChartSheetViewModel.DrawingCoordinatesSheetViewModel)
			.BindVisibility(DrawingCoordinatesSheet, vm => vm.ChartSheetViewModel.SelectedSheet, sheet => sheet == ChartSheetKind.DrawingCoordinates)
			.BindDataContext(PlotTypeSheet, vm => vm.ChartSheetViewModel.PlotTypeSheetViewModel)
			.BindVisibility(PlotTypeSheet, vm => vm.ChartSheetViewModel.SelectedSheet, sheet => sheet == ChartSheetKind.ChartPlotType)
			.BindDataContext(SymbolSelectorSheet, vm => vm.ChartSheetViewModel.SymbolSelectorSheetViewModel)
			.BindVisibility(SymbolSelectorSheet, vm => vm.ChartSheetViewModel.SelectedSheet, sheet => sheet == ChartSheetKind.SymbolSelector)
			.BindDataContext(IndicatorSheet, vm => vm.ChartSheetViewModel.IndicatorSheetViewModel)
			.BindVisibility(IndicatorSheet, vm => vm.ChartSheetViewModel.SelectedSheet, sheet => sheet == ChartSheetKind.Indicators)
			.BindDataContext(DrawingsSheet, vm => vm.ChartSheetViewModel.DrawingsSheetViewModel)
			.BindVisibility(DrawingsSheet, vm => vm.ChartSheetViewModel.SelectedSheet, sheet => sheet == ChartSheetKind.Drawings)
			.BindDataContext(OptionsSheet, vm => vm.ChartSheetViewModel.OptionsSheetViewModel)
			.BindVisibility(OptionsSheet, vm => vm.ChartSheetViewModel.SelectedSheet, sheet => sheet == ChartSheetKind.Options)
			.BindDataContext(TradingCentralTargetSheet, vm => vm.ChartSheetViewModel.TradingCentralTargetSheetViewModel)
			.BindVisibility(TradingCentralTargetSheet, vm => vm.ChartSheetViewModel.SelectedSheet, sheet => sheet == ChartSheetKind.TradingCentralTargetActionSheet);
	}
}
