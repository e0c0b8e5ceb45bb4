using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.ChartSource.RenkoBars;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// A renko chart's page as the chart source asks for it, with the program's translator and aggregator: the server's
/// start price and time are the base brick, its bids complete the bricks a full height past it, up and then down; the
/// brick they leave open is the live quote.
/// </summary>
public class RenkoBarsHistoryTests
{
    [Fact]
    public async Task The_bids_build_the_bricks_from_the_start_price_and_leave_the_live_one()
    {
        var start = new DateTime(2024, 5, 6, 10, 0, 0, DateTimeKind.Utc);
        long Ms(DateTime time) => (long)(time - DateTime.UnixEpoch).TotalMilliseconds;
        var response = new ProtoGetRenkoRes { StartPrice = 110000, StartTimestamp = Ms(start), HasMore = true };
        response.Renkobid.Add(new ProtoRenkoBid { Timestamp = Ms(start.AddMinutes(1)), Price = 110350 });
        response.Renkobid.Add(new ProtoRenkoBid { Timestamp = Ms(start.AddMinutes(2)), Price = 110050 });

        var container = new ExportContainer([typeof(GetRenkoBarsHistoryPromise).Assembly, typeof(ISymbol).Assembly]);
        var communicator = Fake.Of<IServerCommunicator>(("SendRequestAsPromise", Promise.WithResult(new PromiseResultWithResponse(true, response, null))));
        var symbol = Fake.Of<ISymbol>(("Id", 1L), ("DigitsInfo", new DigitsInfo(5, 4)));
        var result = await new GetRenkoBarsHistoryPromise(symbol, new RenkoFramePeriod(10), null, start.AddHours(1), 500, communicator,
            container.Resolve<IProtoRenkoBidTranslator>(), container.Resolve<IRenkoBarAggregatorFactory>(), CancellationToken.None);

        Assert.True(result.Succeed);
        Assert.True(result.HasMoreData);
        Assert.Equal([1.101, 1.102, 1.102], result.Data.Open);
        Assert.Equal([1.102, 1.103, 1.101], result.Data.Close);
        Assert.Equal([start, start, start.AddMinutes(1)], result.Data.OpenTime.Select(time => time.DateTime));
        Assert.Equal(1.101, result.LiveData.Value.Bid);
        Assert.Equal(start.AddMinutes(2), result.LiveData.Value.Time);
    }
}
