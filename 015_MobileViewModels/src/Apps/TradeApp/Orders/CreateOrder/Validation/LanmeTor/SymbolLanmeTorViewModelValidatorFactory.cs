/*
 * Creates view-model validators for market or pending orders. Each one receives two factories
 * built over the same contexts. The first builds the inner SymbolLanmeTorValidator through
 * ISymbolLanmeTorValidatorFactory. The second builds the distance value source that the view-model
 * validator watches for invalidation. Pending orders also pass the entry price context to both
 * factories.
 */
using Core.Container;
using Mobile.ViewModels.Controls.Base;
using Mobile.Domain.Context;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.Domain.Traders;
using StrongInject;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;

[Export(typeof(ISymbolLanmeTorViewModelValidatorFactory), InstanceKind.NewInstancePerAppContainer)]
public class SymbolLanmeTorViewModelValidatorFactory : ISymbolLanmeTorViewModelValidatorFactory
{
    private readonly ISymbolLanmeTorValidatorFactory _symbolLanmeTorValidatorFactory;
    private readonly ILanmeTorMinDistanceValueSourceFactory _lanmeTorMinDistanceValueSourceFactory;

    public SymbolLanmeTorViewModelValidatorFactory(ISymbolLanmeTorValidatorFactory symbolLanmeTorValidatorFactory,
        ILanmeTorMinDistanceValueSourceFactory lanmeTorMinDistanceValueSourceFactory)
    {
        _symbolLanmeTorValidatorFactory = symbolLanmeTorValidatorFactory;
        _lanmeTorMinDistanceValueSourceFactory = lanmeTorMinDistanceValueSourceFactory;
    }

    public ISymbolLanmeTorViewModelValidator CreateValidatorForMarketOrder(ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext)
    {
        // Both lambdas capture the same symbol and trade-side contexts, so the inner validator and
        // the watched value source describe the same order.
        return new SymbolLanmeTorViewModelValidator(
            () => _symbolLanmeTorValidatorFactory.CreateValidatorForMarketOrder(symbolContext, tradeSideContext),
            () => _lanmeTorMinDistanceValueSourceFactory.CreateValueSourceForMarketOrder(symbolContext,
                tradeSideContext));
    }

    public ISymbolLanmeTorViewModelValidator CreateValidatorForPendingOrder(ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext, IEntryPriceContext entryPriceContext)
    {
        // The entry price context goes to both the inner validator and the watched value source.
        return new SymbolLanmeTorViewModelValidator(
            () => _symbolLanmeTorValidatorFactory.CreateValidatorForPendingOrder(symbolContext,
                tradeSideContext,
                entryPriceContext),
            () => _lanmeTorMinDistanceValueSourceFactory.CreateValueSourceForPendingOrder(symbolContext,
                tradeSideContext, entryPriceContext));
    }
}
