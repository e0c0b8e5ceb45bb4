/*
 * Buy and sell percentages for a symbol, with flags for data presence and staleness.
 */
namespace Mobile.Domain.CId.Sentiments;

public interface ISymbolSentiment
{
	bool HasData { get; }

	decimal SellPercentage { get; }

	decimal BuyPercentage { get; }

	bool IsObsolete { get; }

	event Action Updated;
}
