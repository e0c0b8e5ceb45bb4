/*
 * Creates a market-range validator bound to one symbol context.
 */
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Controls.Base.MarketRange;

public interface ISymbolMarketRangeViewModelValidatorFactory
{
    ISymbolMarketRangeViewModelValidator Create(ISymbolContext symbolContext);
}
