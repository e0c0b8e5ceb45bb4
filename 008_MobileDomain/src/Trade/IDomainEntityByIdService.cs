/*
 * Fetches a domain entity by its long id asynchronously, wrapped in GetEntityResult, with
 * cancellation and readiness.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Trade;

public interface IDomainEntityByIdService<TDomain> : IReadyStatusProvider
{
    Task<GetEntityResult<TDomain>> GetEntity(long entityId, IPublicCancellationToken publicCancellationToken);
}
