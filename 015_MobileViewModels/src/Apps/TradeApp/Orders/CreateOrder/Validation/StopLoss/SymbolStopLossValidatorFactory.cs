/*
 * Builds a SymbolStopLossValidator for a market or a pending order ticket. Both public methods ask
 * the two distance factories for fresh sources that match the order kind, then hand them to
 * Create. Create makes new min pips and pips range validators with the isMarket flag and the
 * shared message provider, and gets a point size validator for the symbol from the injected
 * delegate. The returned validator owns the two distance sources. The same symbol and trade side
 * contexts are shared between the validator's parts and its sources.
 */
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.Gsl;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.Validation.Protection;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;

/// <summary>
/// Builds the stop loss validator of an order ticket: for a market order with market wording and distances measured
/// from the side's quote, for a pending order with pending wording and distances measured from the entry price.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ISymbolStopLossValidatorFactory))]
public sealed class SymbolStopLossValidatorFactory : ISymbolStopLossValidatorFactory
{
    private readonly IGuaranteedStopLossMinDistanceValueSourceFactory _guaranteedStopLossMinDistanceValueSourceFactory;
    /// <summary>
    /// Called once per validator, so each validator gets its own point size validator for the given
    /// symbol context.
    /// </summary>
    private readonly Func<ISymbolContext, IPointSizeValidator> _pointSizeValidatorFactory;
    private readonly IProtectionValidationMessageProvider _protectionValidationMessageProvider;
    private readonly IStopLossMinDistanceValueSourceFactory _stopLossMinDistanceValueSourceFactory;

    public SymbolStopLossValidatorFactory(Func<ISymbolContext, IPointSizeValidator> pointSizeValidatorFactory,
                                          IStopLossMinDistanceValueSourceFactory stopLossMinDistanceValueSourceFactory,
                                          IGuaranteedStopLossMinDistanceValueSourceFactory guaranteedStopLossMinDistanceValueSourceFactory,
                                          IProtectionValidationMessageProvider protectionValidationMessageProvider)
    {
        _pointSizeValidatorFactory = pointSizeValidatorFactory;
        _stopLossMinDistanceValueSourceFactory = stopLossMinDistanceValueSourceFactory;
        _guaranteedStopLossMinDistanceValueSourceFactory = guaranteedStopLossMinDistanceValueSourceFactory;
        _protectionValidationMessageProvider = protectionValidationMessageProvider;
    }

    /// <summary>
    /// isMarket is true here, and the plain stop loss distance source is built with no entry price
    /// context.
    /// </summary>
    public ISymbolStopLossValidator CreateNewMarketOrderValidator(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext) =>
        Create(symbolContext, tradeSideContext, true,
            _stopLossMinDistanceValueSourceFactory.CreateValueSourceForMarketOrder(symbolContext, tradeSideContext),
            _guaranteedStopLossMinDistanceValueSourceFactory.CreateValueSourceForMarketOrder(symbolContext, tradeSideContext));

    /// <summary>
    /// isMarket is false, and both distance sources receive entryPriceContext along with the symbol
    /// and trade side contexts.
    /// </summary>
    public ISymbolStopLossValidator CreateNewPendingOrderValidator(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext,
                                                                   IEntryPriceContext entryPriceContext) =>
        Create(symbolContext, tradeSideContext, false,
            _stopLossMinDistanceValueSourceFactory.CreateValueSourceForPendingOrder(symbolContext, tradeSideContext, entryPriceContext),
            _guaranteedStopLossMinDistanceValueSourceFactory.CreateValueSourceForPendingOrder(symbolContext, tradeSideContext, entryPriceContext));

    /// <summary>
    /// Argument order matters: the plain minimum source comes before the guaranteed one, matching
    /// the SymbolStopLossValidator constructor. Swapping them would check a guaranteed stop loss
    /// against the plain minimum.
    /// </summary>
    private SymbolStopLossValidator Create(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, bool isMarket,
                                           IValueSourcePerDependency<decimal?> minDistanceValueSource,
                                           IValueSourcePerDependency<decimal?> guaranteedMinDistanceValueSource) =>
        new(new MinStopLossPipsValueValidator(tradeSideContext, isMarket, _protectionValidationMessageProvider),
            new StopLossPipsRangeValidator(tradeSideContext, isMarket, _protectionValidationMessageProvider),
            _pointSizeValidatorFactory(symbolContext),
            minDistanceValueSource,
            guaranteedMinDistanceValueSource);
}
