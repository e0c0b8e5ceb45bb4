/*
 * Defines the sheet coordinator for the full-screen chart. It exposes a child view model for each
 * sheet it hosts, together with SelectedSheet, which tells the view which of them is shown.
 * IChartSheetViewModelFactory creates it from the shared IThreadSafeChartContext and the
 * indicator, drawing, period, JSON and symbol services, so every child works on the same state.
 * Initialize takes the same FullScreenChartViewModelParameters type that the tools panel receives
 * and that the full-screen chart is navigated with. HideCommand is the single way the interface
 * offers to dismiss the current sheet.
 */
using Core.Binding.Core;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.SymbolSelector;
using Mobile.ViewModels.Chart.IndicatorList.Menu;
using Mobile.ViewModels.Chart.PriceAlerts;
using Mobile.ViewModels.Chart.Targets.Bbsp.ChartSheets;
using Mobile.ViewModels.Chart.Targets.Bbsp.ChartSheets.LongShort;
using Mobile.ViewModels.Chart.Targets.Bbsp.ChartSheets.Neutral;
using Mobile.ViewModels.Chart.Targets.TradingCentral.ChartSheet;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.FullScreenChart;

/// <summary>
/// Validation support comes from IViewModelWithValidation, so the sheet can report input errors
/// from its child sheets through that contract.
/// </summary>
public interface IChartSheetViewModel : IViewModelWithValidation
{
    ITradingCentralChartTargetSheetViewModel TradingCentralTargetSheetViewModel { get; }
    IBbspTargetChartSheetViewModel<IBbspNeutralTargetChartSheetContentViewModel> BbspNeutralTargetSheetViewModel { get; }
    IBbspTargetChartSheetViewModel<IBbspLongShortTargetChartSheetContentViewModel> BbspLongShortTargetSheetViewModel { get; }
    IChartSymbolTradeSheetViewModel SymbolTradeSheetViewModel { get; }
    IChartPlotTypeSheetViewModel PlotTypeSheetViewModel { get; }
    IChartOptionsSheetViewModel OptionsSheetViewModel { get; }
    IChartIndicatorSheetViewModel IndicatorSheetViewModel { get; }
    IChartDrawingsSheetViewModel DrawingsSheetViewModel { get; }
    IChartEditPriceAlertSheetViewModel EditPriceAlertSheetViewModel { get; }
    IChartCreatePriceAlertSheetViewModel CreatePriceAlertSheetViewModel { get; }
    IDrawingDetailsSheetViewModel DrawingDetailsSheetViewModel { get; }
    IOrderSettingsSheetViewModel OrderSettingsSheetViewModel { get; }
    ICalculationSettingsSheetViewModel CalculationSettingsSheetViewModel { get; }
    IRiskRewardDrawingSettingsSheetViewModel RiskRewardDrawingSettingsSheetViewModel { get; }
    IDrawingCoordinatesSheetViewModel DrawingCoordinatesSheetViewModel { get; }
    IDrawingLevelsSheetViewModel DrawingLevelsSheetViewModel { get; }
    IPriceTimeLevelsSheetViewModel PriceTimeLevelsSheetViewModel { get; }
    IChartSymbolSelectorSheetViewModel SymbolSelectorSheetViewModel { get; }
    /// <summary>
    /// A null value means that no sheet is open. This follows the rule documented on
    /// IThreadSafeChartContext.SelectedSheetContext, which carries the same nullable kind.
    /// </summary>
    ChartSheetKind? SelectedSheet { get; }

    /// <summary>
    /// This is the command a view binds to when it closes the open sheet; callers have no setter
    /// for SelectedSheet.
    /// </summary>
    IMobileCommand HideCommand { get; }

    /// <summary>
    /// The parameters are of the type used for the whole full-screen chart screen, so the sheet can
    /// start in the same state as its host.
    /// </summary>
    void Initialize(FullScreenChartViewModelParameters parameters);
}
