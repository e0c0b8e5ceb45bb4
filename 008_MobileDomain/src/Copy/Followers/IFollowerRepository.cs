/*
 * Id-addressable follower collection with extended readiness and an event that passes the follower
 * that was updated.
 */
using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Copy.Followers
{
    public interface IFollowerRepository : IItemByIdProvider<IFollower>, IReadyStatusProviderExtended
    {
        IRepositoryItems<IFollower> Followers { get; }

        event Action<IFollower> FollowerUpdated;
    }
}
