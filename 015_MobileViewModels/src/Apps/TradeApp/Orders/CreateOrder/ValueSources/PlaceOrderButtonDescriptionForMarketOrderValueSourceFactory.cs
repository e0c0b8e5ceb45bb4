/*
 * Creates market-order button-title sources. The formatter and localization service are held once
 * here and shared by every source it creates, while each call binds its own three contexts.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;


namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ValueSources;

[Export(InstanceKind.Factory, typeof(IPlaceOrderButtonDescriptionForMarketOrderValueSourceFactory))]
public sealed class PlaceOrderButtonDescriptionForMarketOrderValueSourceFactory
    : IPlaceOrderButtonDescriptionForMarketOrderValueSourceFactory
{
    private readonly ISizeFormatter _sizeFormatter;
    private readonly ITradeSideLocalizationService _tradeSideLocalizationService;

    public PlaceOrderButtonDescriptionForMarketOrderValueSourceFactory(
        ISizeFormatter sizeFormatter,
        ITradeSideLocalizationService tradeSideLocalizationService)
    {
        _sizeFormatter = sizeFormatter;
        _tradeSideLocalizationService = tradeSideLocalizationService;
    }

    /// <summary>
    /// The parameter order here (symbol, size, side) differs from the constructor's (side, symbol,
    /// size); the call below reorders them, so keep the two in step when editing.
    /// </summary>
    public IPlaceOrderButtonDescriptionForMarketOrderValueSource Create(ISymbolContext symbolContext, ISizeContext sizeContext, IContext<TradeSide> tradeSideContext)
    {
        return new PlaceOrderButtonDescriptionForMarketOrderValueSource(tradeSideContext, symbolContext, sizeContext,
            _sizeFormatter, _tradeSideLocalizationService);
    }
}
