/*
 * Checks two parts of a follower's details against collections filled in by hand. The first is the
 * context factory, which waits until a follower with the requested id appears in the repository's
 * collection. The second is the general card, which finds the follower's leverage by matching its
 * TraderLogin among the copy accounts.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Copy.Followers.Roi;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Apps.CopyApp.Copying;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Context;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.GeneralCard;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Copy;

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
        // TryGetAsync looks the id up in followers at the moment of the call, and gives null when
        // the follower is not there yet.
        var repository = Stub.Of<IFollowerRepository>(("IsReady", true), ("Followers", followers),
            ("TryGetAsync", (Func<object[], object>)(a => Task.FromResult(followers.FirstOrDefault(f => f.Id == (long)a[0])))));
        var factory = new FollowerContextFactory(new FollowerItemProviderFactory(repository), repository);

        // Asked for 1087 before any follower is in the collection, so the task stays pending.
        var creating = factory.CreateAsync(1087, new PrivateCancellationTokenFactory().Create().PublicToken);
        // A follower with another id must not end the wait.
        followers.Add(Stub.Of<IFollower>(("Id", 1086L)));
        Assert.False(creating.IsCompleted);

        var follower = Stub.Of<IFollower>(("Id", 1087L));
        followers.Add(follower);
        // The context is disposable, and using disposes it when the test ends.
        using var context = await creating;
        Assert.Same(follower, context.Follower);
    }

    /// <summary>
    /// The follower page's leverage is its own account's: a copy sub-account, which the copy accounts hold.
    /// </summary>
    [Fact]
    public void FollowerLeverageIsItsSubAccounts()
    {
        var accounts = new RepositoryItemsCollection<ICIdTraderAccount>();
        accounts.Add(Stub.Of<ICIdTraderAccount>(("TraderLogin", 3001039L), ("Leverage", 100)));
        accounts.Add(Stub.Of<ICIdTraderAccount>(("TraderLogin", 3001102L), ("Leverage", 30)));
        // The follower's TraderLogin 3001102 matches the second account, so its leverage of 30 is
        // expected, not the 100 of account 3001039.
        var card = new FollowerGeneralCardViewModel(Stub.Of<IFollower>(("TraderLogin", 3001102L)),
            Stub.Of<IFollowerFormattedEquityValueSourceFactory>(("Create", (Func<object[], object>)(_ => Stub.Of<IFollowerFormattedEquityValueSource>()))),
            Stub.Of<IFollowerAllTimeRoiValueSourceFactory>(("Create", (Func<object[], object>)(_ => Stub.Of<IFollowerAllTimeRoiValueSource>()))),
            _ => Stub.Of<IFollowerCurrencyNameValueSource>(), _ => Stub.Of<IFollowerCurrencyDigitsValueSource>(),
            Stub.Of<ICopyAccountsRepository>(("Accounts", accounts)), Stub.Of<IMoneyFormatter>());

        Assert.Equal(30m, card.Leverage);
    }
}
