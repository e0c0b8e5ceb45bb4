using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Details;

/// <summary>
/// One side of the inverted rate of a symbol as text. Inverting swaps the sides: the inverted bid
/// is 1 / ask and the inverted ask is 1 / bid. Null while the quote it comes from is missing.
/// </summary>
public sealed class InvertedRateValueSource : ValueSourcePerDependency<string>
{
	private readonly ISymbol _symbol;
	private readonly QuoteType _sourceQuoteType;
	private readonly IInvertedRateFormatService _invertedRateFormatService;

	public InvertedRateValueSource(ISymbol symbol, QuoteType quoteType, IInvertedRateFormatService invertedRateFormatService)
	{
		_symbol = symbol;
		_sourceQuoteType = quoteType == QuoteType.Bid ? QuoteType.Ask : QuoteType.Bid;
		_invertedRateFormatService = invertedRateFormatService;

		_symbol.QuotesChanged += OnQuotesChanged;
	}

	private void OnQuotesChanged(QuoteType quoteType)
	{
		// The flags name every quote of a batch: a tick raises Bid | Ask.
		if ((quoteType & _sourceQuoteType) != 0)
			Invalidate();
	}

	protected override string CalculateValue()
	{
		var quote = _sourceQuoteType == QuoteType.Bid ? _symbol.Bid : _symbol.Ask;
		return quote == null ? null : _invertedRateFormatService.FormatInverted(quote.Value);
	}

	public override void Dispose()
	{
		_symbol.QuotesChanged -= OnQuotesChanged;
		base.Dispose();
	}
}
