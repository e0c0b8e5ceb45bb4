/*
 * Fetches the symbols of all watchlists asynchronously with cancellation, signals Changed so
 * callers fetch again, and must be disposed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Watchlist
{
    public interface IAllWatchlistSymbolRepository : IDisposable
    {
        Task<IReadOnlyCollection<ISymbol>> TryGetSymbolsAsync(IPublicCancellationToken cancellationToken);
        event Action Changed;
    }
}
