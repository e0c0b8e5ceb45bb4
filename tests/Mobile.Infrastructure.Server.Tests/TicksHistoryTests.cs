using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Tasks;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.ChartSource;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// A one-tick chart's history as the program's container loads it: each side's ticks are asked for day by day back
/// from the end time, in pages of two (newest first, as the server sends them), up to the count, and not before the
/// start time when one is given; the bid and the ask are each their own side's.
/// </summary>
public class TicksHistoryTests
{
    private static readonly DateTime Day = new(2026, 3, 10, 0, 0, 0, DateTimeKind.Utc);

    private static readonly DateTime[] Ticks =
        [Day.AddHours(-26), Day.AddHours(-15), Day.AddHours(-1), Day.AddHours(1), Day.AddHours(2), Day.AddHours(3)];

    [Fact]
    public async Task Ticks_are_loaded_back_from_the_end_time_up_to_the_count_or_the_start_time()
    {
        var container = new ExportContainer([typeof(ChartSourcePromiseFactory).Assembly, typeof(ISymbol).Assembly, typeof(ITaskFactory).Assembly]);
        container.RegisterInstance(Fake.Of<ITaskSchedulersProvider>(("ThreadPool", TaskScheduler.Default), ("MainThread", TaskScheduler.Default)));
        container.RegisterInstance(Fake.Of<IServerCommunicator>(("SendRequestAsPromise", (Func<object[], object>)(args => Answer((ProtoGetTickDataReq)args[0])))));
        var factory = container.Resolve<IChartSourcePromiseFactory>();
        var symbol = Fake.Of<ISymbol>(("Id", 1L));

        var latest = await factory.GetTicksHistory(symbol, null, Day.AddHours(2.5), 3, CancellationToken.None);
        Assert.Equal([Day.AddHours(-1), Day.AddHours(1), Day.AddHours(2)], Times(latest));
        Assert.Equal([5.0, 5.0, 5.0], ((TicksSourceData)latest.LoadedData).Bid);
        Assert.Equal([5.1, 5.1, 5.1], ((TicksSourceData)latest.LoadedData).Ask);

        var sinceStart = await factory.GetTicksHistory(symbol, Day.AddHours(-20), Day.AddHours(2.5), 10, CancellationToken.None);
        Assert.Equal([Day.AddHours(-15), Day.AddHours(-1), Day.AddHours(1), Day.AddHours(2)], Times(sinceStart));
    }

    private static IEnumerable<DateTime> Times(ChartSourcePromiseResult result) =>
        ((TicksSourceData)result.LoadedData).OpenTime.Select(time => time.DateTime);

    private static IPromise<PromiseResultWithResponse> Answer(ProtoGetTickDataReq request)
    {
        var inRange = Ticks.Select(time => (long)(time - DateTime.UnixEpoch).TotalMilliseconds)
            .Where(time => time >= request.FromTimestamp && time <= request.ToTimestamp)
            .Reverse()
            .ToList();
        var response = new ProtoGetTickDataRes { HasMore = inRange.Count > 2 };
        response.TickData.AddRange(inRange.Take(2).Select(time => new ProtoTickData
        {
            Timestamp = time, Tick = request.Type == ProtoQuoteType.ASK ? 510000 : 500000
        }));
        return Promise.WithResult(new PromiseResultWithResponse(true, response, null));
    }
}
