/*
 * Asynchronous statistics for one strategy provider: daily per-symbol trade statistics in a date
 * range and a nullable initial balance, plus subscribing to its execution events.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Infrastructure.Server.Statistic;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders.Statistic
{
    public interface IStrategyProviderStatisticLoader
    {
        Task<IEnumerable<ISymbolDayStatistic>> LoadTradeStatisticAsync(IStrategyProvider strategyProvider, DateTime from, DateTime to, IPublicCancellationToken cancellationToken);
        Task<decimal?> LoadInitialBalanceAsync(IStrategyProvider strategyProvider, IPublicCancellationToken cancellationToken);

        /// <summary>
        /// Subscribe and unsubscribe take the long id, not the provider object, so an unsubscribe
        /// must pass the same id.
        /// </summary>
        Task SubscribeToExecutionEventsAsync(long strategyProviderId, IPublicCancellationToken cancellationToken);
        Task UnsubscribeFromExecutionEventsAsync(long strategyProviderId, IPublicCancellationToken cancellationToken);
    }
}
