/*
 * Converts an amount by multiplying it by the current spot bid of one symbol, and it can exchange
 * only while the quotes provider has such a bid. If no bid is available when Exchange runs, it
 * logs a warning and uses the last bid it cached. For example, 100 at a cached bid of 1.25 gives
 * 125.
 */
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.Exchangers;

public sealed class DirectAssetExchanger : AssetExchangerBase
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DirectAssetExchanger));

    private readonly IShiftedQuotesProvider _quotesProvider;
    private readonly ISymbol _symbol;
    private Quote _lastBid;

    public DirectAssetExchanger(ISymbol symbol, IShiftedQuotesProvider quotesProvider)
        : base(symbol)
    {
        _symbol = symbol;
        _quotesProvider = quotesProvider;
    }

    protected override decimal ExchangeImpl(decimal value)
    {
        var quote = _quotesProvider.GetSpotQuote(_symbol, SpotPriceType.Bid);
        if (quote.HasValue)
        {
            _lastBid = quote.Value;
        }
        else
        {
            _logger.Warn($"{_symbol.Name} has no bID (IsBidReceived={_symbol.IsBidReceived}, CanExchange={CanExchange})");
        }

        return value * _lastBid.Value;
    }

    public override void OnQuotesChanged(IQuoteChangedFlags quoteChangedFlags)
    {
        // Availability is re-evaluated before the rate-change notification, so listeners see the
        // updated CanExchange.
        RaiseCanExchangeChanged();
        base.OnQuotesChanged(quoteChangedFlags);
    }

    protected override bool CalculateCanExchange()
    {
        return _quotesProvider.HasSpotQuote(_symbol, SpotPriceType.Bid);
    }
}
