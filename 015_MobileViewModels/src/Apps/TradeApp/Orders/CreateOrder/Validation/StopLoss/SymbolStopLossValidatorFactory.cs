using System;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.Gsl;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.Validation.Protection;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;

/// <summary>
/// Builds the stop loss validator of a pending order ticket: pending wording, distances measured from the entry price.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ISymbolStopLossValidatorFactory))]
public sealed class SymbolStopLossValidatorFactory : ISymbolStopLossValidatorFactory
{
    private readonly IGuaranteedStopLossMinDistanceValueSourceFactory _guaranteedStopLossMinDistanceValueSourceFactory;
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

    public ISymbolStopLossValidator CreateNewPendingOrderValidator(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext,
                                                                   IEntryPriceContext entryPriceContext) =>
        new SymbolStopLossValidator(
            new MinStopLossPipsValueValidator(tradeSideContext, false, _protectionValidationMessageProvider),
            new StopLossPipsRangeValidator(tradeSideContext, false, _protectionValidationMessageProvider),
            _pointSizeValidatorFactory(symbolContext),
            _stopLossMinDistanceValueSourceFactory.CreateValueSourceForPendingOrder(symbolContext, tradeSideContext, entryPriceContext),
            _guaranteedStopLossMinDistanceValueSourceFactory.CreateValueSourceForPendingOrder(symbolContext, tradeSideContext, entryPriceContext));
}
