/*
 * Gives sentiment per symbol, with subscribe and unsubscribe calls by symbol name.
 */
namespace Mobile.Domain.CId.Sentiments;

public interface ILiveSentimentRepository
{
	ISymbolSentiment GetSentiment(string symbolName);

	void Subscribe(string symbolName);

	void Unsubscribe(string symbolName);
}
