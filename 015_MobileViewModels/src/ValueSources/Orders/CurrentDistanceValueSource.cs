/*
 * Provides a decimal value source tied to an order on one symbol that keeps live ask and bid quote
 * sources, both built by the shifted quote factory at construction. Whenever either quote source
 * is invalidated, this source invalidates itself so its value is recomputed on the next read.
 * GetSpotPriceQuote picks which of the two quotes applies from the order side and the stop trigger
 * method. Dispose must run to detach both handlers and release the quote sources.
 */
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Orders;

public partial class CurrentDistanceValueSource : ValueSourcePerDependency<decimal?>
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CurrentDistanceValueSource));

    private readonly TradeSide _orderTradeSide;
    private readonly IPipsCalculationService _pipsCalculationService;
    private readonly decimal _price;
    /// <summary>
    /// Owned by this instance: created in the constructor and disposed in Dispose, as is the bid
    /// source below.
    /// </summary>
    private readonly IValueSourcePerDependency<Quote?> _shiftedAskValueSource;
    private readonly IValueSourcePerDependency<Quote?> _shiftedBidValueSource;
    /// <summary>
    /// Null means no trigger method was given, so GetSpotPriceQuote keeps the order side as it is.
    /// </summary>
    private readonly OrderTriggerMethod? _stopTriggerMethod;
    private readonly ISymbol _symbol;

    public CurrentDistanceValueSource(
        ISymbol symbol,
        TradeSide orderTradeSide,
        decimal price,
        IPipsCalculationService pipsCalculationService,
        IShiftedQuoteValueSourceFactory shiftedQuoteValueSourceFactory,
        OrderTriggerMethod? stopTriggerMethod)
    {
        _stopTriggerMethod = stopTriggerMethod;
        _symbol = symbol;
        _orderTradeSide = orderTradeSide;
        _price = price;
        _pipsCalculationService = pipsCalculationService;

        _shiftedAskValueSource = shiftedQuoteValueSourceFactory.Create(symbol, SpotPriceType.Ask);
        _shiftedBidValueSource = shiftedQuoteValueSourceFactory.Create(symbol, SpotPriceType.Bid);

        _shiftedAskValueSource.Invalidated += OnQuoteValueSourceChanged;
        _shiftedBidValueSource.Invalidated += OnQuoteValueSourceChanged;
    }

    private void OnQuoteValueSourceChanged()
    {
        Invalidate();
    }

    private Quote? GetSpotPriceQuote()
    {
        var tradeSide = _orderTradeSide;
        // A Bid or LastTrade trigger runs the side through Invert before the Buy test, so the
        // quote read is the one the inverted side selects; any other method, or null, uses the
        // order side directly.
        if (_stopTriggerMethod is OrderTriggerMethod.Bid or OrderTriggerMethod.LastTrade)
        {
            tradeSide = tradeSide.Invert();
        }

        // A Buy side reads the ask source and every other side reads the bid source; the returned
        // quote may be null.
        return tradeSide == TradeSide.Buy
            ? _shiftedAskValueSource.Value
            : _shiftedBidValueSource.Value;
    }

    public override void Dispose()
    {
        // Handlers are detached before the sources are disposed, so the disposed sources cannot
        // call back into this instance.
        _shiftedAskValueSource.Invalidated -= OnQuoteValueSourceChanged;
        _shiftedBidValueSource.Invalidated -= OnQuoteValueSourceChanged;
        _shiftedAskValueSource.Dispose();
        _shiftedBidValueSource.Dispose();
        base.Dispose();
    }
}
