/*
 * Creates pending-order button-title sources. It keeps one formatter and one localization service
 * for every source it builds, and each call passes in its own order type and contexts.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;


namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ValueSources;

[Export(InstanceKind.FactoryWithLifetimeScope, typeof(IPlaceOrderButtonDescriptionForPendingOrderValueSourceFactory))]
public sealed class PlaceOrderButtonDescriptionForPendingOrderValueSourceFactory
    : IPlaceOrderButtonDescriptionForPendingOrderValueSourceFactory
{
    private readonly ISizeFormatter _sizeFormatter;
    private readonly ITradeSideLocalizationService _tradeSideLocalizationService;

    public PlaceOrderButtonDescriptionForPendingOrderValueSourceFactory(
        ISizeFormatter sizeFormatter,
        ITradeSideLocalizationService tradeSideLocalizationService)
    {
        _sizeFormatter = sizeFormatter;
        _tradeSideLocalizationService = tradeSideLocalizationService;
    }

    /// <summary>
    /// The arguments reach the constructor in the same order they arrive: pending type, side,
    /// symbol, size. The factory adds the shared formatter and localization service last.
    /// </summary>
    public IPlaceOrderButtonDescriptionForPendingOrderValueSource Create(PendingOrderType pendingOrderType, IContext<TradeSide> tradeSideContext, ISymbolContext symbolContext,
        ISizeContext sizeContext)
    {
        return new PlaceOrderButtonDescriptionForPendingOrderValueSource(pendingOrderType, tradeSideContext,
            symbolContext,
            sizeContext, _sizeFormatter, _tradeSideLocalizationService);
    }
}
