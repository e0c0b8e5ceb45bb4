using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Trend;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Details;

/// <summary>
/// The trend of one side of the inverted rate. The inverted bid follows the ask and the inverted
/// ask follows the bid, in the opposite direction: when the ask rises, 1 / ask falls.
/// </summary>
public sealed class InvertedTrendDirectionValueSource : ValueSourcePerDependency<TrendDirection>
{
	private readonly ISymbol _symbol;
	private readonly QuoteType _sourceQuoteType;

	public InvertedTrendDirectionValueSource(ISymbol symbol, QuoteType quoteType)
	{
		_symbol = symbol;
		_sourceQuoteType = quoteType == QuoteType.Bid ? QuoteType.Ask : QuoteType.Bid;

		if (_sourceQuoteType == QuoteType.Ask)
			_symbol.AskDirectionChanged += Invalidate;
		else
			_symbol.BidDirectionChanged += Invalidate;
	}

	protected override TrendDirection CalculateValue()
	{
		var direction = _sourceQuoteType == QuoteType.Ask ? _symbol.AskDirection : _symbol.BidDirection;
		return direction switch
		{
			TrendDirection.Up => TrendDirection.Down,
			TrendDirection.Down => TrendDirection.Up,
			_ => TrendDirection.Same,
		};
	}

	public override void Dispose()
	{
		if (_sourceQuoteType == QuoteType.Ask)
			_symbol.AskDirectionChanged -= Invalidate;
		else
			_symbol.BidDirectionChanged -= Invalidate;
		base.Dispose();
	}
}
