/*
 * Computes the text of the place-order button for a market order from the current trade side, size
 * and symbol. The side comes from the localization service in upper case, the size is formatted
 * for the current symbol, and both fill a localized format string together with the symbol name.
 * The value stays as computed until one of the three contexts signals a change.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;


namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ValueSources;

[Export(InstanceKind.Factory, typeof(IPlaceOrderButtonDescriptionForMarketOrderValueSource))]
public class PlaceOrderButtonDescriptionForMarketOrderValueSource
    : ValueSourcePerDependency<string>, IPlaceOrderButtonDescriptionForMarketOrderValueSource
{
    private readonly ISizeContext _sizeContext;
    private readonly ISizeFormatter _sizeFormatter;
    private readonly ISymbolContext _symbolContext;
    private readonly IContext<TradeSide> _tradeSideContext;
    private readonly ITradeSideLocalizationService _tradeSideLocalizationService;

    public PlaceOrderButtonDescriptionForMarketOrderValueSource(
        IContext<TradeSide> tradeSideContext,
        ISymbolContext symbolContext,
        ISizeContext sizeContext,
        ISizeFormatter sizeFormatter,
        ITradeSideLocalizationService tradeSideLocalizationService)
    {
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

    /// <summary>
    /// Removes the same three Invalidate handlers before the base clean-up, so the contexts stop
    /// calling into a disposed source.
    /// </summary>
    public override void Dispose()
    {
        _tradeSideContext.ValueChanged -= Invalidate;
        _symbolContext.ValueChanged -= Invalidate;
        _sizeContext.ValueChanged -= Invalidate;
        base.Dispose();
    }

    /// <summary>
    /// The format arguments go in order: side, formatted size, symbol name. Both the size and the
    /// name read SymbolContext.Value, so the symbol must be set before the value is requested.
    /// </summary>
    protected override string? CalculateValue()
    {
        string sizeAsString = _sizeFormatter.Format(_sizeContext.Value, _symbolContext.Value);
        string title = string.Format(MobileStrings._0_1_of_2_, _tradeSideLocalizationService.ToLocalizedStringUpper(_tradeSideContext.Value), sizeAsString, _symbolContext.Value.Name);
        return title;
    }
}
