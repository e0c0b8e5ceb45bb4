/*
 * Creates a symbol selector row for one symbol, given the symbol context and the chart's
 * thread-safe context.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.SymbolSelector
{
    public interface IChartSymbolSelectorItemViewModelFactory
    {
        IChartSymbolSelectorItemViewModel Create(ISymbol symbolModel, ISymbolContext symbolContext, IThreadSafeChartContext threadSafeChartContext);
    }
}
