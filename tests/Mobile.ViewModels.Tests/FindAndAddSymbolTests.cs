/*
 * Creates symbol rows through the factory against a watchlist that holds only EURUSD, then taps
 * one row the watchlist lacks and one it holds. It then reads the requests sent to the watchlist
 * manager, which is a DispatchProxy that writes down each call.
 */
using System.Reflection;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Analytic;
using Mobile.Domain.Application.Events;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Watchlist;
using Mobile.ViewModels.Apps.TradeApp;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// A symbol's tick box on the find-and-add page shows whether the current watchlist holds it; a tap adds a symbol
/// that it lacks and takes out one that it holds.
/// </summary>
public class FindAndAddSymbolTests
{
    [Fact]
    public async Task A_tap_adds_a_missing_symbol_to_the_current_watchlist_and_takes_out_a_held_one()
    {
        // Marks the test thread as the main thread for ThreadAssert's checks.
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var watchlist = Stub.Of<IDynamicWatchlistModel>(("Symbols", new[] { "EURUSD" }),
            ("SymbolsChangedEvent", new Event<ISymbolsChangedEventListener>()));
        var manager = DispatchProxy.Create<IWatchlistManagerService, Requests>();
        var factory = new IncludableSymbolViewModelFactory(Stub.Of<ICurrentWatchlistRepository>(("Current", watchlist)),
            manager, null, null, Stub.Of<IAnalyticService>(), new PrivateCancellationTokenFactory());
        var gold = factory.Create("XAUUSD", "Metals");
        var euro = factory.Create("EURUSD", "Forex");
        Assert.False(gold.IsIncluded);
        Assert.True(euro.IsIncluded);

        await gold.ToggleIsIncludedCommand.ExecuteAsync();
        await euro.ToggleIsIncludedCommand.ExecuteAsync();
        // The order matters: gold's tap ran first.
        Assert.Equal(["AddSymbolToWatchlist XAUUSD", "RemoveSymbolFromWatchlist EURUSD"], ((Requests)(object)manager).Sent);
    }

    /// <summary>
    /// Records each call as the method's name and its second argument, which in the calls checked
    /// here is the symbol name. It returns null for every call.
    /// </summary>
    public class Requests : DispatchProxy
    {
        public List<string> Sent { get; } = new();

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            Sent.Add($"{targetMethod.Name} {args[1]}");
            return null;
        }
    }
}
