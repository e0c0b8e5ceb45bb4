/*
 * Checks that a day chart loaded through the real chart source repository keeps its last server
 * bar live. The container resolves real types from three assemblies, and fakes stand in for the
 * server, the cache, the symbol and the quote subscriptions. The canned response supplies two
 * daily bars, yesterday's and today's. The captured quote handler then pushes quotes by time, and
 * the test watches how many bars the token holds and whether each live update opened a new bar.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Tasks;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.TrendBars;
using Mobile.Infrastructure.Server.ChartSource.Cache;
using Mobile.Infrastructure.Server.Symbol;
using Mobile.Infrastructure.Server.Symbol.Quotes;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// A day chart as the program's chart source repository loads it: the server's daily bars open at 00:00 UTC and
/// today's is live; an evening quote updates it, and the first quote after midnight opens the next day's bar.
/// </summary>
public class DailyLiveBarTests
{
    [Fact]
    public async Task Quotes_update_the_live_daily_bar_until_the_next_day()
    {
        // Taking Date of UtcNow gives 00:00 UTC today, so the two bars open exactly one day apart
        // and the second one covers the current day.
        var today = DateTime.UtcNow.Date;
        var response = new ProtoGetTrendbarsRes { Period = ProtoTrendbarPeriod.D1 };
        foreach (var open in new[] { today.AddDays(-1), today })
        {
            // Both bars carry the same prices and volume; only their open time differs, written as
            // whole minutes since the Unix epoch.
            response.Trendbar.Add(new ProtoTrendbar
            {
                Low = 100000, DeltaOpen = 10, DeltaHigh = 30, DeltaClose = 20, Volume = 5,
                UtcTimestampInMinutes = (uint)(open - DateTime.UnixEpoch).TotalMinutes
            });
        }

        // The repository's handler for incoming quotes is stored here when it subscribes, so Quote
        // can call it directly; it stays null until CreateToken has run.
        Action<ISpotQuote> quoteReceived = null;
        // One promise, already successful, answers both the spot and the timestamp subscriptions,
        // so neither step waits.
        var subscribed = Promise.WithResult(PromiseResult.Success);
        var symbol = Fake.Of<ISymbol>(("Id", 1L), ("Name", "US500"), ("IsEnabled", true), ("DigitsInfo", new DigitsInfo(5, 4)));
        var container = new ExportContainer([typeof(ChartSource.ChartSourceRepository).Assembly, typeof(ISymbol).Assembly, typeof(ITaskFactory).Assembly]);
        container.RegisterInstance(Fake.Of<ITaskSchedulersProvider>(("ThreadPool", TaskScheduler.Default), ("MainThread", TaskScheduler.Default)));
        // The cache load yields null, so the bars come only from the server response registered
        // below.
        container.RegisterInstance(Fake.Of<IChartSourceCacheProvider>(("LoadCacheAsync", Task.FromResult<TrendBarsSourceData>(null))));
        container.RegisterInstance(Fake.Of<IChartGoToDateTimeMediator>());
        container.RegisterInstance(Fake.Of<IServerCommunicator>(("SendRequestAsPromise", Promise.WithResult(new PromiseResultWithResponse(true, response, null)))));
        container.RegisterInstance(Fake.Of<ISymbolRepository>(("IsReady", true), ("IsReadyChangedEvent", Fake.Of<IEvent<IIsReadyChangedListener>>()),
            ("GetSymbolModelByName", Promise.WithResult(new GetSymbolModelPromiseResult(symbol)))));
        container.RegisterInstance(Fake.Of<ISpotQuoteSubscriptionManager>(("SubscribeToSymbols", Fake.Of<ISubscription>(("SubscribedEvent", subscribed)))));
        container.RegisterInstance(Fake.Of<IQuoteTimeStampSubscriptionManager>(("Subscribe", Fake.Of<IQuoteTimestampSubscriptionWithEvent>(("SubscribedPromise", subscribed)))));
        // The fake answers the event's add accessor by its accessor name and keeps args[0], the
        // handler being added.
        container.RegisterInstance(Fake.Of<ISpotQuoteReceiveClient>(("add_QuoteReceived", (Func<object[], object>)(args => quoteReceived = (Action<ISpotQuote>)args[0]))));

        // Awaiting CreateToken lets the initial load from the canned response finish, which the
        // IsInitialLoaded check relies on.
        var token = await container.Resolve<IChartSourceRepository>().CreateToken("US500", new StandardTimeFramePeriod(TimeFrame.Daily));
        var newBars = new List<bool>();
        // Each live update appends its isNewBar flag, so the list records both the number and the
        // kind of updates in order.
        token.LiveDataUpdated += (_, isNewBar) => newBars.Add(isNewBar);
        // Symbol id 1 matches the fake symbol, and the timestamp is in milliseconds since the
        // epoch, unlike the bars' minutes.
        void Quote(DateTime time) => quoteReceived(Fake.Of<ISpotQuote>(("SymbolId", 1L), ("Bid", (decimal?)1.0025m),
            ("Timestamp", (long?)(time - DateTime.UnixEpoch).TotalMilliseconds)));

        Assert.True(token.IsInitialLoaded);
        // 18:00 today falls inside today's bar, so the quote only updates it: one flag, false, and
        // still two bars.
        Quote(today.AddHours(18));
        Assert.Equal([false], newBars);
        Assert.Equal(2, token.Count);
        // 00:30 tomorrow is past the end of today's bar, so the quote opens a third bar and
        // reports true.
        Quote(today.AddDays(1).AddMinutes(30));
        Assert.Equal([false, true], newBars);
        Assert.Equal(3, token.Count);
    }
}
