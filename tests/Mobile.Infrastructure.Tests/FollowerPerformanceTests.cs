/*
 * Resolves the follower page's ROI and trade-statistics cards from the program's assemblies, with
 * a stubbed clock fixed at Now and a communicator that records every request and answers it from
 * Answer. Each test first checks what the card built from the first answers and which period the
 * first requests asked for. It then clears the record, picks another period and checks the start
 * times of the new requests. Amounts arrive as integers, ROI in hundredths of a percent and money
 * in cents, and the cards scale them down.
 */
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Time;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Time;
using Mobile.Domain.ValueSources;
using Mobile.Infrastructure.Copy;
using Mobile.Infrastructure.Server.Copy;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.RoiChartCard;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.TradeStatisticsCard;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// The follower page's performance cards as the program's container joins them, against an account connection that
/// answers as the test says: the ROI card compounds the follower's ROI steps and lists its equity, and a period asks for
/// both again; the statistics card counts the trades of the daily statistics, and the period dialog asks again.
/// </summary>
public class FollowerPerformanceTests
{
    /// <summary>
    /// A fixed UTC instant, so every expected timestamp in the assertions can be computed from it.
    /// </summary>
    private static readonly DateTime Now = new(2026, 3, 10, 12, 0, 0, DateTimeKind.Utc);
    private readonly ExportContainer _container = new([typeof(CopyAvailableRequestsStatusService).Assembly, typeof(IStrategyRoiPeriodDateCalculator).Assembly,
        typeof(RoiCalculator).Assembly, typeof(FollowerRoiCardViewModel).Assembly, typeof(PrivateCancellationTokenFactory).Assembly]);
    private readonly List<object> _sent = new();
    /// <summary>
    /// Copying started two hours before Now and the strategy was created a hundred days before. The
    /// first history request shows that the default period starts at the copying start.
    /// </summary>
    private readonly IFollower _follower = Stub.Of<IFollower>(("TraderLogin", 3001102L), ("PlantId", "live"), ("Environment", "live"),
        ("StartCopyingUtcDateTime", Now.AddHours(-2)),
        ("StrategyProvider", Stub.Of<IStrategyProvider>(("Details", Stub.Of<IStrategyProviderDetails>(("CreationUtcTime", Now.AddDays(-100)))))));

    public FollowerPerformanceTests()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        // The cards' commands run on the calling thread.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        _container.RegisterInstance(CopyTradingTests.AnsweringCommunicator.Create(request =>
        {
            _sent.Add(request);
            return (Answer(request), null);
        }));
        // The server and local clocks both read Now, so periods ending now are computed from the
        // same instant the answers use.
        _container.RegisterInstance(Stub.Of<ITimeService>(("IsReady", true), ("ServerUtcNow", (DateTime?)Now), ("Future", (DateTime?)Now)));
        _container.RegisterInstance(Stub.Of<ILocalTimeService>(("LocalUtcNow", Now)));
        _container.RegisterInstance(Stub.Of<IParentAccountsRepository>());
        // The deposit asset has two digits, matching the cents used for money in the answers.
        _container.RegisterInstance(Stub.Of<IDepositAssetDigitsEagerValueSource>(("Value", 2)));
    }

    [Fact]
    public void The_roi_card_compounds_the_followers_roi_steps_lists_its_equity_and_asks_again_for_another_period()
    {
        // The container supplies a factory that takes the follower; calling it builds the card,
        // which sends its first requests.
        using var card = _container.Resolve<Func<IFollower, IFollowerRoiCardViewModel>>()(_follower);

        // Steps of 0, 1000 and 500 become 0 %, 10 % and 5 %. Compounded, 1.10 × 1.05 = 1.155, so
        // the chart reads 0, 10 and 15.5, and the rounding hides floating-point tails.
        Assert.Equal([0, 10, 15.5], card.RoiChartViewModel.Rois.Select(roi => Math.Round(roi.RoiValueInPercent, 6)));
        // Cents become money: equity 20000 and 23100 become 200 and 231, and balance 20000 and
        // 22000 become 200 and 220.
        Assert.Equal([(200d, 200d), (231d, 220d)], card.EquityChartWithAxesViewModel.Equities.Select(equity => (equity.EquityValue, equity.Balance)));
        var history = _sent.OfType<ProtoJMGetTraderFinancialHistoryReq>().Single();
        Assert.Equal((3001102L, "live", Now.AddHours(-2).GetTotalMillisecondsFrom1970()), (history.TraderLogin, history.PlantId, history.FromTimestamp));

        _sent.Clear();
        // Choosing one week sends both requests again: the history from exactly seven days before
        // Now, and the ROI from the start of that day.
        card.StatisticPeriodsList.Single(period => period.Period == StrategyRoiPeriod.OneWeek).SelectCommand.Execute();

        Assert.Equal(Now.AddDays(-7).GetTotalMillisecondsFrom1970(), _sent.OfType<ProtoJMGetTraderFinancialHistoryReq>().Single().FromTimestamp);
        Assert.Equal(Now.AddDays(-7).Date.GetTotalMillisecondsFrom1970(), _sent.OfType<ProtoJMTWRoiByTraderReq>().Single().FromTimestamp);
        Assert.Equal(StrategyRoiPeriod.OneWeek, card.EquityChartWithAxesViewModel.StrategyRoiPeriod);
    }

    [Fact]
    public void The_statistics_card_counts_the_followers_trades_and_asks_again_for_the_period_chosen()
    {
        _container.RegisterInstance(Stub.Of<IDialogService>(("ShowSingleChoiceItemsDialogAsync",
            (Func<object[], object>)(_ => Task.FromResult(DialogResult.Success(TradeStatisticPeriod.OneDay))))));
        using var card = _container.Resolve<Func<IFollower, IFollowerTradeStatisticCardViewModel>>()(_follower);

        // One winning long trade and one losing short trade make 2 in total, 1 won and 1 lost.
        Assert.Equal(("2", "1", "1"), (Row(card, "Total trades"), Row(card, "Winning trades"), Row(card, "Losing trades")));
        // The first statistics request starts at the epoch, so it reaches back over all of the
        // follower's history.
        Assert.Equal(new DateTime(1970, 1, 1).GetTotalMillisecondsFrom1970(), _sent.OfType<ProtoJMTraderStatisticsReq>().Single().FromDate);

        _sent.Clear();
        // The dialog stub picks one day, so the card switches period and asks again from a day
        // before Now.
        card.ChangeStatisticPeriodCommand.Execute();

        Assert.Equal(TradeStatisticPeriod.OneDay, card.StatisticPeriod);
        Assert.Equal(Now.AddDays(-1).GetTotalMillisecondsFrom1970(), _sent.OfType<ProtoJMTraderStatisticsReq>().Single().FromDate);
    }

    /// <summary>
    /// Reads the All column of the named row, which is a string.
    /// </summary>
    private static string Row(IFollowerTradeStatisticCardViewModel card, string name) =>
        card.TradeStatisticViewModel.Items.Single(item => item.Name == name).All;

    /// <summary>
    /// ROI steps of 0, 10 and 5 % (hundredths of a percent); two equity points (cents); one day of statistics: a long
    /// trade won 4.00 and a short one lost 1.50.
    /// </summary>
    private static object Answer(object request)
    {
        switch (request)
        {
            case ProtoJMTWRoiByTraderReq:
                var rois = new ProtoJMTWRoiByTraderRes();
                // Three ROI steps an hour apart, running from two hours before Now up to Now, each
                // timestamp in milliseconds since 1970.
                rois.Roi.AddRange(new[] { 0L, 1000, 500 }.Select((roi, i) => new ProtoJMTWRoiByTrader { Timestamp = Now.AddHours(i - 2).GetTotalMillisecondsFrom1970(), TraderTimeWeightedRoi = roi }));
                return rois;
            case ProtoJMGetTraderFinancialHistoryReq:
                var history = new ProtoJMGetTraderFinancialHistoryRes();
                history.FinancialHistory.Add(new ProtoJMFinancialHistoryEntry { Timestamp = Now.AddHours(-2).GetTotalMillisecondsFrom1970(), Equity = 20000, Balance = 20000 });
                history.FinancialHistory.Add(new ProtoJMFinancialHistoryEntry { Timestamp = Now.GetTotalMillisecondsFrom1970(), Equity = 23100, Balance = 22000 });
                return history;
            case ProtoJMTraderStatisticsReq:
                var statistics = new ProtoJMTraderStatisticsRes();
                statistics.Statistic.Add(new ProtoJMTraderStatistics
                {
                    SymbolId = 1, Date = Now.Date.GetTotalMillisecondsFrom1970(), MoneyDigits = 2, PositiveNetProfitLong = 400, NegativeNetProfitShort = -150,
                    WinningTradesLong = 1, LosingTradesShort = 1, LargestWinningTradeLong = 400, LargestLosingTradeShort = -150,
                });
                return statistics;
            // The initial balance is also in cents: 20000, the same as the first history balance.
            case ProtoJMGetTraderInitialBalanceReq:
                return new ProtoJMGetTraderInitialBalanceRes { Balance = 20000 };
            default:
                throw new InvalidOperationException($"Not asked for here: {request}");
        }
    }
}
