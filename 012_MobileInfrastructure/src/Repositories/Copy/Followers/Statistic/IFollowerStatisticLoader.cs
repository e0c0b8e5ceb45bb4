/*
 * Asynchronous statistics for one follower: per-symbol daily trade statistics between from and to,
 * and an initial balance as a nullable decimal, so it can be absent. Both calls are cancellable.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Copy.Followers;
using Mobile.Infrastructure.Server.Statistic;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Repositories.Copy.Followers.Statistic
{
    public interface IFollowerStatisticLoader
    {
        Task<IEnumerable<ISymbolDayStatistic>> LoadTradeStatisticAsync(IFollower follower, DateTime from, DateTime to, IPublicCancellationToken cancellationToken);
        Task<decimal?> LoadInitialBalanceAsync(IFollower follower, IPublicCancellationToken cancellationToken);
    }
}
