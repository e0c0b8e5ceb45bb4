/*
 * Lists popular market symbol names; disposable, with readiness reporting.
 */
namespace Mobile.Domain.CId.Watchlist;

using Application.Ready;

public interface IPopularMarketsPerCountryRepository : IReadyStatusProvider, IDisposable
{
	string[] GetSymbolNames();
}
