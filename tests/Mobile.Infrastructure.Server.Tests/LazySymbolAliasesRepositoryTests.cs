/*
 * Drives LazySymbolAliasesRepository through FakeServerCommunicator. The repository sends its list
 * request only when asked, and at most once while the request is outstanding. It fills its items
 * from whatever alias list response is pushed, and replaces them with each later one. Losing the
 * connection makes it not ready but keeps its items; regaining it sends the request again.
 */
using Core.Protobuf.Server.Common;
using Core.Tools.Threading.Asserts;
using Mobile.Infrastructure.Server.Repositories.Lazy;
using Mobile.Infrastructure.Server.Repositories.SymbolAliases;

namespace Mobile.Infrastructure.Server.Tests;

public class LazySymbolAliasesRepositoryTests
{
    /// <summary>
    /// A null alias leaves AutochartistAlias unset in the message, which the repository then reads
    /// back as null.
    /// </summary>
    private static ProtoSymbolAliasListRes Response(params (string Name, string Autochartist)[] aliases)
    {
        var response = new ProtoSymbolAliasListRes();
        foreach (var (name, autochartist) in aliases)
        {
            var alias = new ProtoSymbolAlias { Name = name };
            if (autochartist != null)
            {
                alias.AutochartistAlias = autochartist;
            }

            response.SymbolAlias.Add(alias);
        }

        return response;
    }

    [Fact]
    public void The_list_is_requested_when_needed_filled_from_the_response_and_replaced_by_a_later_one()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var server = new FakeServerCommunicator();
        server.SetReady(true);
        var repository = new LazySymbolAliasesRepository(server, new LazyRepositoryRequestSenderFactory(server));

        Assert.False(repository.IsReady);
        Assert.Empty(server.SentRequests);

        // The second call finds the request already sent and sends nothing, so exactly one request
        // is recorded.
        repository.LoadSymbolAliasesIfNeeded();
        repository.LoadSymbolAliasesIfNeeded();

        Assert.IsType<ProtoSymbolAliasListReq>(Assert.Single(server.SentRequests));

        // The pushed response carries no client message id; the repository fills from it anyway
        // and becomes ready.
        server.Push(Response(("EURUSD", "EUR/USD"), ("XAUUSD", null)));

        Assert.True(repository.IsReady);
        Assert.Equal(["EURUSD", "XAUUSD"], repository.Items.Select(alias => alias.Name));
        Assert.Equal("EUR/USD", repository.Items.First().AutochartistAlias);
        Assert.Null(repository.Items.Last().AutochartistAlias);

        // A later list replaces the items rather than adding to them, so only GBPUSD remains.
        server.Push(Response(("GBPUSD", "GBP/USD")));

        Assert.Equal("GBPUSD", Assert.Single(repository.Items).Name);
    }

    [Fact]
    public void A_lost_connection_makes_the_repository_not_ready_and_a_reconnect_asks_again()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var server = new FakeServerCommunicator();
        server.SetReady(true);
        var repository = new LazySymbolAliasesRepository(server, new LazyRepositoryRequestSenderFactory(server));
        repository.LoadSymbolAliasesIfNeeded();
        server.Push(Response(("EURUSD", null)));

        // Readiness drops while the loaded item stays, so a consumer must check IsReady rather
        // than whether Items is empty.
        server.SetReady(false);

        Assert.False(repository.IsReady);
        Assert.Single(repository.Items);

        // Regaining the connection re-sends the request without a new LoadSymbolAliasesIfNeeded
        // call, which makes two requests in all.
        server.SetReady(true);

        Assert.Equal(2, server.SentRequests.Count);
    }
}
