/*
 * Builds the blotter translators and the row view model factory through the container. The
 * services the rows use are registered as instances, and the other feed items' services are left
 * empty. Item serializes two server items, a stopped copying and a user sign-in. Both are
 * translated together and turned into rows, and the rows' titles and contents are checked. Running
 * the copying row's ShowDetailsCommand must set one back stack that ends on the follower details
 * page for the item's follower id.
 */
using System.IO;
using Core.Container;
using Core.Protobuf.Blotter;
using Core.Tools.Cancellation;
using Mobile.Domain.Analytic;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.Infrastructure.Blotter.Translators;
using Mobile.Infrastructure.Blotter.Translators.Copy;
using Mobile.Infrastructure.Server.Trading.Signals.TradingCentral;
using Mobile.Infrastructure.Server.Translators;
using Mobile.ViewModels.Apps.Blotter.Items;
using Mobile.ViewModels.Apps.Blotter.Items.Copy;
using Mobile.ViewModels.Apps.Blotter.Items.CtidLogin;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// The user's own copying and sign-ins in the feed: the server's items go through the program's translators and row factory to
/// their rows.
/// </summary>
public class BlotterCopyAndLoginRowsTests
{
    [Fact]
    public async Task A_stopped_copying_and_a_sign_in_get_their_rows_and_the_copying_opens_its_follower()
    {
        // The row's command runs on the calling thread.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var container = new ExportContainer([typeof(BlotterTranslatorsMap).Assembly, typeof(BlotterItemViewModelFactory).Assembly]);
        // The account returned for the copying item's trader login. Its live flag and login make
        // the row's account text, and its deposit currency and digits format the investment.
        var sub = Stub.Of<ICIdTraderAccount>(("TraderLogin", 3001102L), ("IsLive", true), ("DepositCurrency", "USD"), ("DepositCurrencyDigits", 2));
        container.RegisterInstance(Stub.Of<IGetTraderAccountService>(("GetAsync", Task.FromResult(sub))));
        IReadOnlyList<Roi> rois = [new Roi(DateTime.Now, 0), new Roi(DateTime.Now, 1.5)];
        container.RegisterInstance(Stub.Of<IBlotterRoiListTranslator>(("Translate", Task.FromResult(rois))));
        var stacks = new List<IBackStackConfiguration>();
        // Every back stack set through navigation is kept, so the test can check the one the
        // command sets.
        container.RegisterInstance(Stub.Of<INavigationService>(("SetBackStack", (Func<object[], object>)(a => { stacks.Add((IBackStackConfiguration)a[0]); return null; }))));
        container.RegisterInstance(Stub.Of<IAnalyticService>());
        container.RegisterInstance(Stub.Of<ICIdUrlService>());
        container.RegisterInstance(Stub.Of<IBrowserService>());
        container.RegisterInstance<IPrivateCancellationTokenFactory>(new PrivateCancellationTokenFactory());
        // The services of the other feed items and of the log, which these items do not use.
        container.RegisterInstance(Stub.Of<IProtoLogFormatter>());
        container.RegisterInstance(Stub.Of<IBuildConfiguration>());
        container.RegisterInstance(Stub.Of<ISymbolRepository>());
        container.RegisterInstance(Stub.Of<ILoginableLinkedAccountRepository>());
        container.RegisterInstance(Stub.Of<INewsTranslator>());
        container.RegisterInstance(Stub.Of<ITradingCentralTargetsTranslator>());
        container.RegisterInstance(Stub.Of<IProtoProviderItemTranslator>());
        container.RegisterInstance(Stub.Of<IBlotterTimeValueSourceFactory>(("Create", Stub.Of<IValueSourcePerDependency<string>>())));
        // Both are resolved after every registration, because the translators and the factory take
        // these services.
        var translator = container.Resolve<IProtoBlotterItemTranslator>();
        var rows = container.Resolve<IBlotterItemViewModelFactory>();

        // Both items go through one TranslateAsync call, and the results come back in the given
        // order: items[0] is the copying and items[1] is the sign-in.
        var items = await translator.TranslateAsync(
        [
            Item(1, ProtoBlotterItemType.FollowingStoppedItem, new ProtoFollowingStoppedItem
            {
                TraderLogin = 3001102, StrategyFollowerId = 77, StrategyProviderName = "Steady Trend", DepositCurrency = "USD", Investment = 30000, AllTimeTWRoi = 2, MoneyDigits = 2,
            }),
            Item(2, ProtoBlotterItemType.CsUserLogin, new ProtoBlotterUserLoginItem { AppName = "ANDROID 5.4.160", DeviceName = "6927ac0b", ClientIp = "10.77.0.1" }),
        ], PublicCancellationToken.None);

        var stopped = Assert.IsAssignableFrom<ICopyFollowingViewModel>(rows.Create(items[0]));
        var login = Assert.IsAssignableFrom<ICtidLoginItemViewModel>(rows.Create(items[1]));
        Assert.Equal(("You have stopped copying the Steady Trend strategy.", true), (stopped.Title, stopped.IsChartVisible));
        var content = stopped.ContentViewModel;
        // Investment 30000 with two money digits shows as 300.00, with a non-breaking space after
        // the dollar sign. AllTimeTWRoi 2 becomes a rate of 0.02m.
        Assert.Equal(("Steady Trend", "Live - 3001102", "$\u00a0300.00", true, 0.02m, true),
            (content.StrategyProviderName, content.CopyTradingAccount, content.CurrentInvestment, content.IsCurrentInvestmentVisible, content.AllTimeTwroiRate, content.IsRoiChartVisible));
        Assert.Equal(("ANDROID 5.4.160", "6927ac0b", "10.77.0.1"), (login.Application, login.Device, login.IpAddress));

        // The command runs on this thread, so stacks is filled when Execute returns.
        stopped.ShowDetailsCommand.Execute();
        var stack = Assert.Single(stacks).BackStack;
        Assert.Equal(typeof(FollowerDetailsViewModel), stack[^1].ViewModelType);
        Assert.Equal(77, Assert.IsType<FollowerDetailsViewModelParameters>(stack[^1].ViewModelParameter).FollowerId);
    }

    /// <summary>
    /// Serializes the payload with protobuf-net into ItemPayload. Every item gets the same fixed
    /// millisecond timestamp.
    /// </summary>
    private static ProtoBlotterItem Item<T>(long id, ProtoBlotterItemType type, T payload)
    {
        using var stream = new MemoryStream();
        ProtoBuf.Serializer.Serialize(stream, payload);
        return new ProtoBlotterItem { ItemId = id, ItemType = type, UtcItemTimestamp = 1_797_000_000_000, ItemPayload = stream.ToArray() };
    }
}
