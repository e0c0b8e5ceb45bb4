/*
 * Contract for a disposable repository that reports its readiness and exposes a collection of
 * ILightSymbol items.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Collections;
using System;

namespace Mobile.Domain.Symbols.AffectedSymbols
{
    public interface IAffectedSymbolRepository : IReadyStatusProvider, IDisposable
    {
        IRepositoryItems<ILightSymbol> Items { get; }
    }
}
