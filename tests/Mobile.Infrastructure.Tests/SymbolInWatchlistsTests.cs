using Core.Tools.Threading.Asserts;
using Mobile.Domain.Analytic;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Context;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Connection.CId.Watchlist;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.SymbolInWatchlists;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// A symbol's watchlists dialog over two lists made in the app: OK with one list ticked and the other unticked moves the
/// symbol between them in the cloud; a cancelled dialog changes nothing.
/// </summary>
public class SymbolInWatchlistsTests
{
    [Fact]
    public async Task The_dialog_moves_the_symbol_to_the_ticked_list_and_a_cancelled_one_changes_nothing()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        // The cloud keeps the lists the manager creates and updates, as the repository shows them.
        var lists = new List<DynamicWatchlistModel>();
        var done = Promise.WithResult(new ServerResult<CIdCloudObjectVersion>((CIdCloudObjectVersion)null));
        var cloud = Stub.Of<ICloudWatchlistService>(
            ("CreateWatchList", (Func<object[], object>)(args =>
            {
                var created = (CIdCloudWatchlist)args[0];
                lists.Add(new DynamicWatchlistModel(created.Key, created.Id, 1, created.Name, created.BrokerName, created.Symbols.Select(s => s.SymbolName).ToArray()));
                return done;
            })),
            ("UpdateWatchList", (Func<object[], object>)(args =>
            {
                var updated = (CIdCloudWatchlist)args[0];
                lists.Single(list => list.Key == updated.Key).Symbols = updated.Symbols.Select(s => s.SymbolName).ToArray();
                return done;
            })),
            ("UpdateWatchListOrder", done));
        var repository = Stub.Of<ICloudWatchlistRepository>(("IsReady", true),
            ("Watchlists", Stub.Of<IRepositoryItems<IDynamicWatchlistModel>>(("GetEnumerator", (Func<object[], object>)(_ => lists.Cast<IDynamicWatchlistModel>().GetEnumerator())))));
        var manager = new WatchlistManagerService(cloud, repository,
            Stub.Of<ICloudWatchlistOrderProvider>(("WatchlistOrder", new CIdCloudWatchlistOrder("order", "broker"))));
        manager.CreateWatchlist("Currencies", "broker", ["GBPUSD"]);
        manager.CreateWatchlist("Metals", "broker", []);
        // The dialog: the user flips every box, then answers OK or Cancel.
        var answer = true;
        var shown = new List<string>();
        var dialog = Stub.Of<ICheckboxControlService>(("ShowCheckBoxesControlAsync", (Func<object[], object>)(args =>
        {
            foreach (var item in (IEnumerable<ISymbolInWatchlistsItemViewModel>)args[1])
            {
                shown.Add($"{item.Title}:{item.IsChecked}");
                item.IsChecked = !item.IsChecked;
            }
            return Task.FromResult(answer);
        })));
        var symbol = Stub.Of<ISymbol>(("Name", "GBPUSD"), ("AssetClass", Stub.Of<IAssetClass>(("Name", "Forex"))));
        using var command = new ManageSymbolInWatchlistCommand(Stub.Of<ISymbolContext>(("Value", symbol)), dialog,
            new SymbolInWatchlistsItemsViewModelFactory(repository), Stub.Of<IPlatformSpecificStringProvider>(),
            new SymbolInWatchlistsAdjustService(manager, repository, Stub.Of<IAnalyticService>()));
        string Symbols(string name) => string.Join(",", lists.Single(list => list.Name == name).Symbols);

        answer = false;
        await command.ExecuteAsync();
        Assert.Equal(["Currencies:True", "Metals:False"], shown);
        Assert.Equal("GBPUSD", Symbols("Currencies"));
        Assert.Equal("", Symbols("Metals"));

        shown.Clear();
        answer = true;
        await command.ExecuteAsync();
        Assert.Equal(["Currencies:True", "Metals:False"], shown);
        Assert.Equal("", Symbols("Currencies"));
        Assert.Equal("GBPUSD", Symbols("Metals"));
    }
}
