/*
 * Asynchronously returns every enabled symbol, or any single enabled one, and each call can be
 * cancelled. It also exposes a SymbolsUpdated event with no payload.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Symbols;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mobile.Domain.Repositories
{
    public interface IAllSymbolRepository
    {
        Task<IReadOnlyCollection<ISymbol>> GetAllEnabledSymbolsAsync(IPublicCancellationToken cancellationToken);

        Task<ISymbol> GetAnyEnabledSymbolAsync(IPublicCancellationToken cancellationToken);

        event Action SymbolsUpdated;
    }
}
