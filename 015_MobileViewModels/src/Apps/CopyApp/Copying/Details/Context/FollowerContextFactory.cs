using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Extensions;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details.Context;

/// <summary>
/// Builds a follower's context once the follower is in the repository, so the context's follower
/// is loaded when it is handed over. A follower that copying has just started may come in after
/// the page opens; the factory waits for it.
/// </summary>
[Export(typeof(IFollowerContextFactory))]
public class FollowerContextFactory : IFollowerContextFactory
{
    private readonly IFollowerItemProviderFactory _followerItemProviderFactory;
    private readonly IFollowerRepository _followerRepository;

    public FollowerContextFactory(IFollowerItemProviderFactory followerItemProviderFactory, IFollowerRepository followerRepository)
    {
        _followerItemProviderFactory = followerItemProviderFactory;
        _followerRepository = followerRepository;
    }

    public async Task<IFollowerContext> CreateAsync(long followerId, IPublicCancellationToken cancellationToken)
    {
        await _followerRepository.ReadyAsync(cancellationToken);

        while (await _followerRepository.TryGetAsync(followerId) == null)
            await FollowersChangedAsync(cancellationToken);

        return new FollowerContext(_followerItemProviderFactory.Create(followerId));
    }

    /// <summary>
    /// Completes on the next change of the followers, on the thread that raises it.
    /// </summary>
    private Task FollowersChangedAsync(IPublicCancellationToken cancellationToken)
    {
        var changed = new TaskCompletionSource();
        void OnChanged() => changed.TrySetResult();
        _followerRepository.Followers.Changed += OnChanged;
        var registration = cancellationToken.SystemThreadingToken.Register(() => changed.TrySetCanceled());
        return changed.Task.ContinueWith(task =>
        {
            _followerRepository.Followers.Changed -= OnChanged;
            registration.Dispose();
            return task;
        }, TaskContinuationOptions.ExecuteSynchronously).Unwrap();
    }
}
