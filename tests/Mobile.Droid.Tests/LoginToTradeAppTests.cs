using Core.Tools;
using Core.Tools.Application;
using Core.Tools.Threading.Dispatcher;
using Mobile.Droid.miriNex;
using Mobile.Infrastructure.Application.States;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.CId;
using Mobile.Infrastructure.Server.Tests;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.Services.Navigation.BackStack;

// The application class keeps its container in a static property: the start tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mobile.Droid.Tests;

/// <summary>
/// From the application class through the sign-in screen's own login command to the trade app: the account server
/// stand-in logs the seed user in, the app picks a trading account and connects to the trading server stand-in, and the
/// trade app opens with the watchlist, whose rows show the stand-in's moving quotes. The stand-ins run in their network namespace (skipped without it); the run's
/// settings point the app at their proxy lists.
/// </summary>
public sealed class LoginToTradeAppTests : IClassFixture<StandInServers>
{
    private readonly StandInServers _servers;

    public LoginToTradeAppTests(StandInServers servers)
    {
        _servers = servers;
    }

    [StandInsFact]
    public async Task The_seed_user_logs_in_and_the_trade_app_shows_moving_quotes()
    {
        Environment.SetEnvironmentVariable("MOBILE_SERVER_PLIST_URL", _servers.ServerPlistUrl);
        Environment.SetEnvironmentVariable("MOBILE_CID_PLIST_URL", _servers.CidPlistUrl);
        Environment.SetEnvironmentVariable("MOBILE_KNOWN_SERVERS", Environment.GetEnvironmentVariable("MOBILE_KNOWN_SERVERS") ?? _servers.Address);
        Environment.SetEnvironmentVariable("ANDROID_DATA_DIR", Directory.CreateTempSubdirectory("android-data-").FullName);

        new DroidApplication().OnCreate();
        await DroidApplication.Container.Resolve<IAppServicesInitializedTaskProvider>().InitializedTask.WaitAsync(TimeSpan.FromSeconds(60));
        var backStack = DroidApplication.Container.Resolve<IMainThreadBackStack>();
        // MainActivity is not run here: its resume is what puts the app in the foreground, where it checks the network.
        await OnMainThread(() => DroidApplication.Container.Resolve<ForegroundApplicationState>().SetActive(true));

        // The first start knows only the built-in proxies; the sign-in waits for the stand-ins' list to come in.
        var proxies = DroidApplication.Container.Resolve<IProxyListRepositoryProvider<ICIdProxyListRepository>>().Repository;
        await WaitFor(() => proxies.GetAllProxiesForTroubleshooting().FirstOrDefault(p => p.HostName == _servers.Address || p.IPAddress == _servers.Address));
        var login = await WaitFor(() => backStack.MainThreadBackStack.FirstOrDefault()?.ViewModel as CIdLoginViewModel);
        await OnMainThread(() =>
        {
            login.EmailOrCtid = "demo@example.com";
            login.Password = "demo1234";
            Assert.True(login.LoginCommand.CanExecute());
            login.LoginCommand.Execute();
        });

        var tradeApp = await WaitFor(() => backStack.MainThreadBackStack.FirstOrDefault()?.ViewModel as TradeAppViewModel);

        // The watchlist's collections live on the UI thread.
        var row = await WaitFor(() => tradeApp.TabViewModelCollection.OfType<IWatchlistTabViewModel>().FirstOrDefault()?.WatchlistSymbolList?.Items
            .OfType<IWatchlistSymbolWithSparkChartViewModel>().FirstOrDefault(r => r.Bid != null), InfrastructureServices.UIThreadDispatcher);
        var firstBid = row.Bid;
        await WaitFor(() => row.Bid != firstBid ? row : null, InfrastructureServices.UIThreadDispatcher);
    }

    private static Task OnMainThread(Action action) => InfrastructureServices.MainThreadDispatcher.ExecuteAsync(action, "test");

    private static async Task<T> OnMainThread<T>(Func<T> read, IThreadDispatcher dispatcher = null)
    {
        var value = default(T);
        await (dispatcher ?? InfrastructureServices.MainThreadDispatcher).ExecuteAsync(() => value = read(), "test");
        return value;
    }

    private static async Task<T> WaitFor<T>(Func<T> read, IThreadDispatcher dispatcher = null) where T : class
    {
        var until = DateTime.UtcNow.AddSeconds(90);
        while (DateTime.UtcNow < until)
        {
            if (await OnMainThread(read, dispatcher).WaitAsync(TimeSpan.FromSeconds(90)) is { } value) return value;
            await Task.Delay(200);
        }

        throw new TimeoutException("Not reached in 90 s");
    }
}
