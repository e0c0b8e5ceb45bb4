/*
 * Looks up symbol models by id, by name or by one of two alias kinds. Each lookup returns a
 * promise and accepts a cancellation token. The bulk variants take non-null sequences whose items
 * must also be non-null, as the JetBrains annotations state. The repository reports extended
 * readiness and raises SymbolsUpdated with the ids of the symbols that changed.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols.Promises;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Symbols
{
    public interface ISymbolRepository : IReadyStatusProviderExtended
    {
        /// <summary>
        /// Single-item lookups return GetSymbolModelPromiseResult, while the Several variants
        /// return one GetSeveralSymbolModelsPromiseResult for the whole batch.
        /// </summary>
        IPromise<GetSymbolModelPromiseResult> GetSymbolModelById(long symbolId, IPublicCancellationToken cancellationToken);

        IPromise<GetSeveralSymbolModelsPromiseResult> GetSeveralSymbolModelsByIds([NotNull] [ItemNotNull] IEnumerable<long> symbolIds, IPublicCancellationToken cancellationToken);

        IPromise<GetSymbolModelPromiseResult> GetSymbolModelByName(string symbolName, IPublicCancellationToken cancellationToken);

        IPromise<GetSeveralSymbolModelsPromiseResult> GetSeveralSymbolModelsByNames([NotNull] [ItemNotNull] IEnumerable<string> symbolNames, IPublicCancellationToken cancellationToken);

        IPromise<GetSymbolModelPromiseResult> GetSymbolByTradingCentralAlias(string symbolAlias, IPublicCancellationToken cancellationToken);

        IPromise<GetSymbolModelPromiseResult> GetSymbolByAutochartistAlias(string symbolAlias, IPublicCancellationToken cancellationToken);

        event Action<IEnumerable<long>> SymbolsUpdated;
    }
}
