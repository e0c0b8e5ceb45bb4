using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Infrastructure.Server.Repositories.MarketDepth;
using Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// The depth subscription manager, made by the program's container, over a trading connection that
/// records what is sent: one server subscription per symbol however many hold it, none while suspended
/// (except forced symbols) or not ready. A server quote with neither side set is refused, not put in the bid book.
/// </summary>
public class MarketDepthSubscriptionTests
{
    private readonly FakeServerCommunicator _server = new();
    private readonly IMarketDepthSubscriptionManager _manager;

    public MarketDepthSubscriptionTests()
    {
        var container = new ExportContainer([typeof(MarketDepthSubscriptionManager).Assembly, typeof(SubscriptionFactory<>).Assembly]);
        container.RegisterInstance<IServerCommunicator>(_server);
        _server.SetReady(true);
        _manager = container.Resolve<IMarketDepthSubscriptionManager>();
    }

    [Fact]
    public void The_server_is_asked_once_per_symbol_and_released_by_its_last_holder()
    {
        var first = _manager.Subscribe(1);
        var second = _manager.Subscribe(1);
        Assert.Equal(["+1"], Sent());

        first.Unsubscribe();
        Assert.Empty(Sent());

        second.Unsubscribe();
        Assert.Equal(["-1"], Sent());
    }

    [Fact]
    public void Suspending_takes_all_but_forced_symbols_off_the_server_until_resumed()
    {
        _manager.Subscribe(1);
        _manager.Subscribe(2, isForced: true);
        Sent();

        _manager.SuspendSubscriptions();
        Assert.Equal(["-1"], Sent());

        // While suspended a new symbol waits for the resume; a forced one goes at once.
        _manager.Subscribe(3);
        _manager.Subscribe(4, isForced: true);
        Assert.Equal(["+4"], Sent());

        _manager.ResumeSubscriptions();
        Assert.Equal(["+1 3"], Sent());
    }

    [Fact]
    public void Nothing_is_sent_while_the_connection_is_not_ready_and_it_starts_again_after()
    {
        var beforeDrop = _manager.Subscribe(1);
        Sent();

        _server.SetReady(false);
        var whileDown = _manager.Subscribe(1);
        beforeDrop.Unsubscribe();
        whileDown.Unsubscribe();
        Assert.Empty(Sent());

        // The server forgot the subscription with the connection, so the next holder subscribes again.
        _server.SetReady(true);
        _manager.Subscribe(1);
        Assert.Equal(["+1"], Sent());
    }

    [Fact]
    public void A_quote_with_neither_ask_nor_bid_is_no_bid()
    {
        Assert.Throws<InvalidOperationException>(() => new DepthQuoteTypeProvider().GetQuoteType(new ProtoDepthQuote { Id = 1, Size = 100 }));
    }

    /// <summary>The depth requests sent since the last call: "+ids" subscribes, "-ids" unsubscribes.</summary>
    private List<string> Sent()
    {
        var sent = _server.SentRequests.Select(r => r switch
        {
            ProtoSubscribeDepthQuotesReq s => "+" + string.Join(" ", s.SymbolId.Order()),
            ProtoUnsubscribeDepthQuotesReq u => "-" + string.Join(" ", u.SymbolId.Order()),
            _ => r.GetType().Name,
        }).ToList();
        _server.SentRequests.Clear();
        return sent;
    }
}
