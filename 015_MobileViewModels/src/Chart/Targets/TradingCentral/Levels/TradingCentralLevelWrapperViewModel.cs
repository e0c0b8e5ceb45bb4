/*
 * Bundles one TradingCentral level view model with the panel context it is shown in and that
 * chart's colors, so a level view can bind to all three through one object.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;

public class TradingCentralLevelWrapperViewModel : ViewModel, ITradingCentralLevelWrapperViewModel
{
    public TradingCentralLevelWrapperViewModel(IPanelContext panelContext, ITradingCentralLevelViewModel tradingCentralLevelViewModel)
    {
        PanelContext = panelContext;
        TradingCentralLevelViewModel = tradingCentralLevelViewModel;
        // Colors are read once here; the property keeps this reference for the wrapper's lifetime.
        ColorsViewModel = panelContext.ChartContext.ColorsViewModel;
    }

    public IChartColorsForUIThreadViewModel ColorsViewModel { get; }

    public IPanelContext PanelContext { get; }

    public ITradingCentralLevelViewModel TradingCentralLevelViewModel { get; }
}
