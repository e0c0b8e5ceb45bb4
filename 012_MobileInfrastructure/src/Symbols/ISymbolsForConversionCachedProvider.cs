/*
 * Declares a ready-status provider that gives, as a promise, the symbols for converting from one
 * asset to another.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols.Exchangers;
using Mobile.Domain.Symbols;
using System.Collections.Concurrent;

namespace Mobile.Infrastructure.Symbols
{
    public interface ISymbolsForConversionCachedProvider : IReadyStatusProviderExtended
    {
        IPromise<GetSymbolsForConversionResult> Get(IAsset from, IAsset to);
    }
}
