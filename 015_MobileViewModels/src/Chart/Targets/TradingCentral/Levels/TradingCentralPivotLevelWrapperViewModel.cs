/*
 * Adds nothing to the base wrapper; it passes the panel context and level straight through under a
 * separate type.
 */
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;

public class TradingCentralPivotLevelWrapperViewModel(
    IPanelContext panelContext,
    ITradingCentralLevelViewModel tradingCentralLevelViewModel)
    : TradingCentralLevelWrapperViewModel(panelContext, tradingCentralLevelViewModel)
{
}
