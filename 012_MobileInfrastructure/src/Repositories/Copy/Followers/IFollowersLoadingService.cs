/*
 * Loads followers asynchronously under a cancellation token and reports later changes through
 * events: created and updated pass the follower, deleted passes only its long id. It also provides
 * a ready status.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Followers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Repositories.Copy.Followers
{
    public interface IFollowersLoadingService : IReadyStatusProvider
    {
        event System.Action<IFollower> FollowerCreated;
        event System.Action<long> FollowerDeleted;
        event System.Action<IFollower> FollowerUpdated;

        Task<IEnumerable<IFollower>> LoadFollowers(IPublicCancellationToken cancellationToken);
    }
}
