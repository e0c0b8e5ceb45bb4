/*
 * Creates a nullable expected margin source in the deposit asset from symbol, stop loss and size
 * contexts.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Trade;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Profit;

public interface IExpectedMarginInDepositAssetValueSourceFactory
{
    IValueSourcePerDependency<ExpectedMargin?> Create(ISymbolContext symbolContext, IStopLossContext stopLossContext, ISizeContext sizeContext);
}
