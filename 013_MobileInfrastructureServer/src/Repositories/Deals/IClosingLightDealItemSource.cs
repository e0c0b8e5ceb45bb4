/*
 * Loads closing light deals between two dates as a result wrapping a read-only collection,
 * cancellable through a public token, and reports ready status.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.Domain.Deals;
using Core.Tools.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Server.Repositories.Deals;

public interface IClosingLightDealItemSource : IReadyStatusProvider
{
    Task<Result<IReadOnlyCollection<IClosingLightDeal>>> LoadAsync(DateTime from, DateTime to, IPublicCancellationToken publicCancellationToken);
}
