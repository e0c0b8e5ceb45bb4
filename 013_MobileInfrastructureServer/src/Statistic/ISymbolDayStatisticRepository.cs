/*
 * Gets per-day statistics for a period and symbol id asynchronously, cancellable through a public
 * token, and reports ready status.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Time;

namespace Mobile.Infrastructure.Server.Statistic;

public interface ISymbolDayStatisticRepository : IReadyStatusProvider
{
    Task<ISymbolDayStatistic[]> GetStatisticAsync(IPeriod period, long symbolId, IPublicCancellationToken cancellationToken);
}
