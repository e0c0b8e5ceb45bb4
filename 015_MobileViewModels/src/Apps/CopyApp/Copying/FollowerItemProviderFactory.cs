/*
 * Builds item providers for followers: each Create call wraps the given item id and the one shared
 * follower repository in a new RepositoryItemProvider.
 */
using Core.Container;
using JetBrains.Annotations;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

[Export(typeof(IFollowerItemProviderFactory))]
public class FollowerItemProviderFactory : IFollowerItemProviderFactory
{
    private readonly IFollowerRepository _followerRepository;

    public FollowerItemProviderFactory(IFollowerRepository followerRepository) => _followerRepository = followerRepository;

    public IRepositoryItemProvider<IFollower> Create(long itemId) => new RepositoryItemProvider<IFollower>(itemId, _followerRepository);
}
