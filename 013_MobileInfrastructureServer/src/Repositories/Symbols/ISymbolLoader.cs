/*
 * Loads several symbols by keys of a caller-chosen type into one promise: GetOrLoadSymbols takes
 * no token, while LoadSymbols accepts a cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols.Promises;

namespace Mobile.Infrastructure.Server.Repositories.Symbols
{
    public interface ISymbolLoader<in TKey>
    {
        IPromise<GetSeveralSymbolModelsPromiseResult> GetOrLoadSymbols(IEnumerable<TKey> ids);
        IPromise<GetSeveralSymbolModelsPromiseResult> LoadSymbols(IEnumerable<TKey> ids, CancellationToken cancellationToken);
    }
}
