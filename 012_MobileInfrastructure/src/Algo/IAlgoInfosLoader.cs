/*
 * Loads algo infos for a sponsor, either one by id or a whole list, and wraps each result in a
 * TryResult.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Algo;
using Mobile.Domain.TryResult;

namespace Mobile.Infrastructure.Algo;

public interface IAlgoInfosLoader
{
    Task<TryResult<AlgoInfo>> LoadByIdForSponsorAsync(long id, IPublicCancellationToken cancellationToken);
    Task<TryResult<IReadOnlyCollection<AlgoInfo>>> LoadListByNicknameForSponsorAsync(IPublicCancellationToken cancellationToken);
}
