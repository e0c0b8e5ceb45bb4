/*
 * Builds an hourly trend-bar answer from given open times and resolves the promise factory from an
 * ExportContainer whose server communicator returns that answer for any request. It then runs one
 * page request ending at a given time. The tests check which bars land in TrendBars and which, if
 * any, becomes LiveTrendBar.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.TrendBars;
using Mobile.Infrastructure.Server.Repositories.TrendBars;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// The chart's pages of hourly bars as the program's container makes their requests: an older page, asked for up to
/// just before the first loaded bar, keeps all its bars; only the bar of the present hour of the first page is live.
/// </summary>
public class TrendBarsHistoryPageTests
{
    [Fact]
    public async Task An_older_page_keeps_its_newest_bar_and_the_present_bar_is_live()
    {
        var now = DateTime.UtcNow;
        // The present time is truncated to the whole hour in UTC, so bar open times match exactly
        // after the round trip through minutes.
        var currentHour = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0, DateTimeKind.Utc);
        var firstLoaded = currentHour.AddDays(-3);

        // The page ends one millisecond before the first loaded bar, so the bars at three, two and
        // one hours before it all stay as history.
        var older = await Page(firstLoaded.AddMilliseconds(-1), firstLoaded.AddHours(-3), firstLoaded.AddHours(-2), firstLoaded.AddHours(-1));
        Assert.Equal([firstLoaded.AddHours(-3), firstLoaded.AddHours(-2), firstLoaded.AddHours(-1)],
            older.TrendBars.Select(bar => bar.OpenDateTime.DateTime));
        Assert.Null(older.LiveTrendBar);

        // The page ends now: the bar of the present hour becomes live, and the hour before it
        // stays in TrendBars.
        var first = await Page(now, currentHour.AddHours(-1), currentHour);
        Assert.Equal(currentHour.AddHours(-1), Assert.Single(first.TrendBars).OpenDateTime.DateTime);
        Assert.Equal(currentHour, first.LiveTrendBar.OpenDateTime.DateTime);
    }

    private static async Task<HistoricalTrendBarsPromiseResult> Page(DateTime to, params DateTime[] barOpenTimes)
    {
        var response = new ProtoGetTrendbarsRes { Period = ProtoTrendbarPeriod.H1 };
        foreach (var open in barOpenTimes)
        {
            // Each bar's open time is stored as whole minutes since the Unix epoch. Whole hours
            // convert exactly, so the cast to uint loses nothing.
            response.Trendbar.Add(new ProtoTrendbar
            {
                Low = 100000, DeltaOpen = 10, DeltaHigh = 30, DeltaClose = 20, Volume = 5,
                UtcTimestampInMinutes = (uint)(open - DateTime.UnixEpoch).TotalMinutes
            });
        }

        var container = new ExportContainer([typeof(GetHistoricalTrendBarsFromServerPromiseFactory).Assembly, typeof(ISymbol).Assembly]);
        // The promise is already resolved with success, so the page request completes within the
        // call.
        container.RegisterInstance(Fake.Of<IServerCommunicator>(("SendRequestAsPromise",
            Promise.WithResult(new PromiseResultWithResponse(true, response, null)))));
        var symbol = Fake.Of<ISymbol>(("Id", 1L), ("DigitsInfo", new DigitsInfo(5, 4)));
        return await container.Resolve<IGetHistoricalTrendBarsFromServerPromiseFactory>()
            .Create(false, symbol, TimeFrame.Hour, null, to, 500, CancellationToken.None).Begin();
    }
}
