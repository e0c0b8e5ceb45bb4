using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.Exchangers;

/// <summary>
/// Converts from a symbol's quote asset to its base asset: value divided by the current ask. For example, 125 at
/// an ask of 1.25 gives 100.
/// </summary>
public sealed class InverseAssetExchanger : AssetExchangerBase
{
    private readonly IShiftedQuotesProvider _quotesProvider;
    private readonly ISymbol _symbol;

    public InverseAssetExchanger(ISymbol symbol, IShiftedQuotesProvider quotesProvider)
        : base(symbol)
    {
        _symbol = symbol;
        _quotesProvider = quotesProvider;
    }

    protected override decimal ExchangeImpl(decimal value) => value / _quotesProvider.GetSpotQuote(_symbol, SpotPriceType.Ask)!.Value.Value;

    public override void OnQuotesChanged(IQuoteChangedFlags quoteChangedFlags)
    {
        RaiseCanExchangeChanged();
        base.OnQuotesChanged(quoteChangedFlags);
    }

    protected override bool CalculateCanExchange() => _quotesProvider.HasSpotQuote(_symbol, SpotPriceType.Ask);
}
