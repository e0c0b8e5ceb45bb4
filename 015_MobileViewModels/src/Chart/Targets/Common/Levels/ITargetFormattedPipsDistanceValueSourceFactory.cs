/*
 * Declares a factory for a per-dependency string value source built from a price, a rising flag
 * and the chart symbol wrapper.
 */
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade.Calculations;
using Mobile.ViewModels.Chart.Services;
using Core.Container;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Targets.Common.Levels
{
    public interface ITargetFormattedPipsDistanceValueSourceFactory
    {
        IValueSourcePerDependency<string> Create(decimal price, bool isRising, IChartSymbolWrapper symbolWrapper);
    }
}
