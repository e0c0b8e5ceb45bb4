/*
 * Builds the cloud watchlist repository through the container from the program's assemblies, with
 * the communicator, the service, the order provider and the account info registered as instances.
 * It then pushes create, update and remove events through hub and checks the repository's
 * Watchlists after each one. Only an event whose serialized data names the current account's
 * broker, "broker", adds a list. An update with the same key changes that list's name, symbols and
 * version in place, and a remove with that key empties the collection. Data builds the bytes each
 * event carries.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Connection.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// The cloud watchlists, made by the program's container: the account server's hub-cloud events create, rename and
/// remove the user's watchlists of the current broker (the requests only ask; these events change the lists).
/// </summary>
public class WatchlistCloudEventsTests
{
    [Fact]
    public void Create_update_and_remove_events_change_the_watchlists()
    {
        // Registers the test's thread as the main thread, so code that checks for the main thread
        // passes when it runs here.
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var hub = Fake.Of<ICIdCommunicator>();
        var container = new ExportContainer([typeof(CloudWatchlistRepository).Assembly, typeof(ICloudWatchlistRepository).Assembly]);
        container.RegisterInstance(hub);
        container.RegisterInstance(Fake.Of<ICloudWatchlistService>());
        container.RegisterInstance(Fake.Of<ICloudWatchlistOrderProvider>());
        // The current broker's name is the value each event's BrokerName is compared with; the
        // second create event names another broker and adds nothing.
        container.RegisterInstance(Fake.Of<ITradingAccountInfoRepository>(("TradingAccountInfo", Fake.Of<ITradingAccountInfo>(("BrokerName", "broker")))));
        var watchlists = container.Resolve<ICloudWatchlistRepository>().Watchlists;

        Fake.Push(hub, new ProtoHubCloudCreateEvent { Type = ProtoHubCloudObjectType.Watchlist, Key = "k", Version = 1, Data = Data("Majors", "broker") });
        Fake.Push(hub, new ProtoHubCloudCreateEvent { Type = ProtoHubCloudObjectType.Watchlist, Key = "other", Version = 1, Data = Data("Elsewhere", "another broker") });
        var created = Assert.Single(watchlists);
        Assert.Equal("Majors EURUSD", $"{created.Name} {string.Join(",", created.Symbols)}");

        // This event carries the same key "k" with Version 2, so the object already held in
        // created takes the new name, its single symbol and the new version.
        Fake.Push(hub, new ProtoHubCloudUpdateEvent { Type = ProtoHubCloudObjectType.Watchlist, Key = "k", Version = 2, Data = Data("Metals", "broker", "XAUUSD") });
        Assert.Equal("Metals XAUUSD 2", $"{created.Name} {string.Join(",", created.Symbols)} {created.Version}");

        Fake.Push(hub, new ProtoHubCloudRemoveEvent { Type = ProtoHubCloudObjectType.Watchlist, Key = "k", LastVersion = 2 });
        Assert.Empty(watchlists);
    }

    /// <summary>
    /// Serializes a one-item watchlist with protobuf-net. The item's id is always 1, and the symbol
    /// defaults to EURUSD.
    /// </summary>
    private static byte[] Data(string name, string broker, string symbol = "EURUSD")
    {
        var watchlist = new ProtoHubCloudSymbolWatchList { Name = name, BrokerName = broker };
        watchlist.SymbolWatchListItem.Add(new ProtoHubCloudSymbolWatchListItem { SymbolWatchListItemId = 1, SymbolName = symbol });
        using var stream = new MemoryStream();
        ProtoBuf.Serializer.Serialize(stream, watchlist);
        return stream.ToArray();
    }
}
