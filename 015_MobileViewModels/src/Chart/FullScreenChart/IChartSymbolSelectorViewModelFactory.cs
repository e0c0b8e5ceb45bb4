/*
 * Builds a symbol selector view model for a given chart context.
 */
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.FullScreenChart;

public interface IChartSymbolSelectorViewModelFactory
{
    IChartSymbolSelectorViewModel Create(IChartContext chartContext);
}
