using Core.Tools.Cancellation;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Apps.CopyApp.Copying;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Context;

namespace Mobile.ViewModels.Tests;

public class FollowerDetailsTests
{
    /// <summary>
    /// Starting to copy opens the new follower's details at once; its context is handed over when that follower comes in.
    /// </summary>
    [Fact]
    public async Task FollowerContextWaitsForTheFollowerToComeIn()
    {
        var followers = new RepositoryItemsCollection<IFollower>();
        var repository = Stub.Of<IFollowerRepository>(("IsReady", true), ("Followers", followers),
            ("TryGetAsync", (Func<object[], object>)(a => Task.FromResult(followers.FirstOrDefault(f => f.Id == (long)a[0])))));
        var factory = new FollowerContextFactory(new FollowerItemProviderFactory(repository), repository);

        var creating = factory.CreateAsync(1087, new PrivateCancellationTokenFactory().Create().PublicToken);
        followers.Add(Stub.Of<IFollower>(("Id", 1086L)));
        Assert.False(creating.IsCompleted);

        var follower = Stub.Of<IFollower>(("Id", 1087L));
        followers.Add(follower);
        using var context = await creating;
        Assert.Same(follower, context.Follower);
    }
}
