/*
 * Declares the same two batch calls: settings for symbol models and subscriptions for symbol
 * names, each taking a cancellation token and returning a promise of a multi-result.
 */
using System.Collections.Generic;
using System.Threading;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;

namespace Mobile.AlgoModel.SymbolsApi.Big;
public interface IBigSymbolProvider
{
    IPromise<MultiPromiseResult<BigSymbolSettingsDataPromiseResult>> GetSeveralSettings(
        IReadOnlyCollection<ISymbol> symbolModels,
        CancellationToken cancellationToken);

    IPromise<MultiPromiseResult<BigSymbolSubscriptionPromiseResult>> GetSeveralSubscriptions(
        string[] symbolNames,
        CancellationToken cancellationToken);
}
