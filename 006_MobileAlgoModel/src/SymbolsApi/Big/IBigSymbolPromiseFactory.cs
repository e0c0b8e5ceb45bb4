/*
 * Declares batch promises for many symbols: settings for a collection of symbol models and
 * subscriptions for an array of symbol names, each taking a cancellation token and yielding a
 * multi-result.
 */
using System.Collections.Generic;
using System.Threading;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;

namespace Mobile.AlgoModel.SymbolsApi.Big;

public interface IBigSymbolPromiseFactory
{
    IPromise<MultiPromiseResult<BigSymbolSettingsDataPromiseResult>> GetSeveralSettings(
        IReadOnlyCollection<ISymbol> symbolModels,
        CancellationToken cancellationToken);

    IPromise<MultiPromiseResult<BigSymbolSubscriptionPromiseResult>> GetSeveralSubscriptions(
        string[] symbolNames,
        CancellationToken cancellationToken);
}
