/*
 * Splits the followers repository into two filtered, updatable views by FollowerStatus. The
 * started view keeps every status except Stopped, and the stopped view keeps only Stopped. Both
 * views filter the same source with opposite tests, so each follower falls in exactly one of them.
 * Both take their ready state from the followers repository through ReadyStatusWrapper.
 */
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;

/// <summary>
/// The user's followers whose copying goes on (paused ones included); ready with the followers repository.
/// </summary>
[Export(InstanceKind.Dependency, typeof(IFollowingStartedFollowerRepository))]
public class FollowingStartedFollowerRepository : ReadyStatusWrapper, IFollowingStartedFollowerRepository
{
    public FollowingStartedFollowerRepository(IFollowerRepository followerRepository, IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory)
        : base(followerRepository)
    {
        Followers = filteredRepositoryItemsCollectionFactory.CreateUpdatable(followerRepository.Followers,
            new RepositoryItemsRelayFilter<IFollower>(follower => follower.FollowerStatus != FollowerStatus.Stopped));
    }

    public IRepositoryItems<IFollower> Followers { get; }
}

/// <summary>
/// The user's followers whose copying has stopped; ready with the followers repository.
/// </summary>
[Export(InstanceKind.Dependency, typeof(IFollowingStoppedFollowerRepository))]
public class FollowingStoppedFollowerRepository : ReadyStatusWrapper, IFollowingStoppedFollowerRepository
{
    public FollowingStoppedFollowerRepository(IFollowerRepository followerRepository, IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory)
        : base(followerRepository)
    {
        Followers = filteredRepositoryItemsCollectionFactory.CreateUpdatable(followerRepository.Followers,
            new RepositoryItemsRelayFilter<IFollower>(follower => follower.FollowerStatus == FollowerStatus.Stopped));
    }

    public IRepositoryItems<IFollower> Followers { get; }
}
