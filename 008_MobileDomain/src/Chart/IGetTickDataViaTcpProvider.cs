/*
 * Requests tick data for a symbol and quote type over a range or at one time. It delivers results
 * or errors through events that also pass the provider.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.TickData;

namespace Mobile.Domain.Chart;

public interface IGetTickDataViaTcpProvider
{
	void GetTickData(DateTime startDateTime, DateTime endDateTime, ISymbol symbol, QuoteType quoteType);

	void StopLoading();

	void GetTickData(DateTime dateTime, ISymbol symbol, QuoteType quoteType);

    event Action<IGetTickDataViaTcpProvider, ITickData[]>? Loaded;

    event Action<IGetTickDataViaTcpProvider>? LoadingError;
}
