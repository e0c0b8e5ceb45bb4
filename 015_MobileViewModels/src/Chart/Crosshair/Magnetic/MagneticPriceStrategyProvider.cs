using Core.Container;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TrendBars.ExtrapolationBars;

namespace Mobile.ViewModels.Chart.Crosshair.Magnetic;

/// <summary>
/// Bars and candles snap to the nearest of open, high, low and close; line, dots and area charts
/// show only closes, so they snap to the close.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IMagneticPriceStrategyProvider))]
public sealed class MagneticPriceStrategyProvider : IMagneticPriceStrategyProvider
{
    private readonly IMagneticPriceStrategy _allBarValuesStrategy;
    private readonly IMagneticPriceStrategy _closeOnlyStrategy;

    public MagneticPriceStrategyProvider(IUIThreadReadOnlyDataManager dataManager, IDateTimeCalculationService dateTimeCalculationService)
    {
        _allBarValuesStrategy = new BarValuesMagneticPriceStrategy(dataManager, dateTimeCalculationService, closeOnly: false);
        _closeOnlyStrategy = new BarValuesMagneticPriceStrategy(dataManager, dateTimeCalculationService, closeOnly: true);
    }

    public IMagneticPriceStrategy GetStrategy(ChartPlotType chartPlotType, ChartFramePeriod chartFramePeriod) =>
        chartPlotType is ChartPlotType.Bars or ChartPlotType.CandleSticks ? _allBarValuesStrategy : _closeOnlyStrategy;
}
