using Core.Tools.Extensions;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details.Context;

/// <summary>
/// The context of one follower, read through a repository item provider: a replaced follower
/// raises FollowerChanged, an update of the same one FollowerOrStrategyUpdated. The context owns
/// the provider and disposes it.
/// </summary>
public sealed class FollowerContext : IFollowerContext
{
    private readonly IRepositoryItemProvider<IFollower> _followerProvider;

    public FollowerContext(IRepositoryItemProvider<IFollower> followerProvider)
    {
        _followerProvider = followerProvider;
        _followerProvider.ItemReplaced += OnItemReplaced;
        _followerProvider.ItemUpdated += OnItemUpdated;
    }

    public IFollower Follower => _followerProvider.Item;

    public event Action? FollowerChanged;

    public event Action? FollowerOrStrategyUpdated;

    private void OnItemReplaced() => FollowerChanged.Raise();

    private void OnItemUpdated() => FollowerOrStrategyUpdated.Raise();

    public void Dispose()
    {
        _followerProvider.ItemReplaced -= OnItemReplaced;
        _followerProvider.ItemUpdated -= OnItemUpdated;
        _followerProvider.Dispose();
    }
}
