/*
 * Picks the strategy a crosshair snaps to bar values with, given the chart's plot type and bar
 * period.
 */
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;

namespace Mobile.ViewModels.Chart.Crosshair.Magnetic;

public interface IMagneticPriceStrategyProvider
{
    IMagneticPriceStrategy GetStrategy(ChartPlotType chartPlotType, ChartFramePeriod chartFramePeriod);
}
