/*
 * Computes the place-order button text for a pending order. It works like the market-order title
 * but adds the pending order type's title in upper case as the second argument. The side, size and
 * symbol follow their contexts and trigger a recompute when they change. The order type is fixed
 * at construction, so it needs no subscription.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;


namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ValueSources;

[Export(InstanceKind.Factory, typeof(IPlaceOrderButtonDescriptionForPendingOrderValueSource))]
public class PlaceOrderButtonDescriptionForPendingOrderValueSource
    : ValueSourcePerDependency<string>, IPlaceOrderButtonDescriptionForPendingOrderValueSource
{
    /// <summary>
    /// Set once in the constructor; changing the type means creating a new source.
    /// </summary>
    private readonly PendingOrderType _pendingOrderType;
    private readonly ISizeContext _sizeContext;
    private readonly ISizeFormatter _sizeFormatter;
    private readonly ISymbolContext _symbolContext;
    private readonly IContext<TradeSide> _tradeSideContext;
    private readonly ITradeSideLocalizationService _tradeSideLocalizationService;

    public PlaceOrderButtonDescriptionForPendingOrderValueSource(
        PendingOrderType pendingOrderType,
        IContext<TradeSide> tradeSideContext,
        ISymbolContext symbolContext,
        ISizeContext sizeContext,
        ISizeFormatter sizeFormatter,
        ITradeSideLocalizationService tradeSideLocalizationService)
    {
        _pendingOrderType = pendingOrderType;
        _tradeSideContext = tradeSideContext;
        _symbolContext = symbolContext;
        _sizeContext = sizeContext;
        _sizeFormatter = sizeFormatter;
        _tradeSideLocalizationService = tradeSideLocalizationService;

        // The title names the side, the size and the symbol, so a change of any of the three
        // contexts recomputes it.
        _tradeSideContext.ValueChanged += Invalidate;
        _symbolContext.ValueChanged += Invalidate;
        _sizeContext.ValueChanged += Invalidate;
    }

    public override void Dispose()
    {
        _tradeSideContext.ValueChanged -= Invalidate;
        _symbolContext.ValueChanged -= Invalidate;
        _sizeContext.ValueChanged -= Invalidate;
        base.Dispose();
    }

    /// <summary>
    /// The format arguments go in order: side, order type, formatted size, symbol name. Both the
    /// type and the side are upper-cased, so the button shows them in capitals whatever case the
    /// localized titles use.
    /// </summary>
    protected override string? CalculateValue()
    {
        string sizeAsString = _sizeFormatter.Format(_sizeContext.Value, _symbolContext.Value);
        string title = string.Format(MobileStrings._0_1_2_of_3_, _tradeSideLocalizationService.ToLocalizedStringUpper(_tradeSideContext.Value), _pendingOrderType.ToTitle().ToUpper(), sizeAsString, _symbolContext.Value.Name);
        return title;
    }
}
