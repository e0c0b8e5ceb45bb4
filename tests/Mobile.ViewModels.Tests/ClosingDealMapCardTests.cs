/*
 * Builds a closing-deal map card from a closing deal described by hand and services that answer at
 * once, then checks what the card shows and what the chart it makes through its factory argument
 * shows. The trend bar service keeps the request it receives and returns a fixed run of bars. The
 * UI-thread dispatcher runs each action as soon as it is handed over, so the chart has loaded by
 * the time the card's constructor returns.
 */
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Deals;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.TrendBars;
using Mobile.Domain.User;
using Mobile.ViewModels.Apps.TradeApp.History;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing.Services;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Deeplink;

namespace Mobile.ViewModels.Tests;

public class ClosingDealMapCardTests
{
    /// <summary>
    /// The entry time of the position. The exit is two hours later, and both the bar times and the
    /// requested range are reckoned from this time.
    /// </summary>
    private static readonly DateTime Opened = new(2026, 12, 15, 6, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// A buy position closed by a sell at a loss: the card shows the position's side and the loss in pips, and its chart
    /// asks for five-minute bars from ten bars before the entry to ten after the exit; the QR code's link names the
    /// deal, and without the user's nickname there is none.
    /// </summary>
    [Theory]
    [InlineData("demo", "https://web/deal/31?qr=1")]
    [InlineData("", "")]
    public void A_closed_deal_gives_its_map_card_and_chart(string nickname, string link)
    {
        // The closing deal is a sell, so the position it closes was a buy. From 1.27400 to 1.27150
        // is -0.00250, which with a pip at the fourth digit (DigitsInfo(5, 4)) reads as -25.0
        // pips.
        var deal = Stub.Of<IClosingLightDeal>(("Id", 31L), ("TradeSide", TradeSide.Sell), ("NetProfit", -2.5m), ("EntryPrice", (decimal?)1.27400m),
            ("ExecutionPrice", (decimal?)1.27150m), ("PositionOpenTime", Opened), ("ExecutionTimeUtc", Opened.AddHours(2)),
            ("Symbol", Stub.Of<ISymbol>(("Name", "GBPUSD"), ("DigitsInfo", new DigitsInfo(5, 4)))));
        GetHistoricalTrendBarsRequestArguments requested = null;
        // Makes 45 five-minute bars, from 50 minutes before the entry (i = 0) to 170 minutes after
        // it (i = 44), which is 50 minutes past the exit; every bar has the same prices.
        var bars = Enumerable.Range(0, 45).Select(i => new TrendBar(Opened.AddMinutes(5 * i - 50).ToDateTimeWithZeroOffset(), 1.27, 1.275, 1.265, 1.27, 1)).ToArray();
        // The second argument of Get is the request, and it is kept in requested for the assertion
        // below.
        var trendBars = Stub.Of<IGetHistoricalTrendBarsService>(("Get", (Func<object[], object>)(args => { requested = (GetHistoricalTrendBarsRequestArguments)args[1]; return Task.FromResult(bars); })));
        var uiThread = Stub.Of<IUIThreadDispatcher>(("ExecuteAsync", (Func<object[], object>)(args => { ((Action)args[0])(); return Task.CompletedTask; })));

        var card = new DealDetailsClosingDealMapCardViewModel(deal,
            Stub.Of<IDepositAssetProvider>(("DepositAsset", Stub.Of<IAsset>(("Name", "USD"), ("Info", Stub.Of<IAssetInfo>(("Digits", 2)))))),
            Stub.Of<ITradeSideLocalizationService>(("ToLocalizedString", (Func<object[], object>)(args => args[0].ToString()))),
            Stub.Of<IDealSizeFormatService>(("FormatSizeWithoutUnit", "1,000")), Stub.Of<IBrokerSpecificStringsProvider>(),
            Stub.Of<ICIdLoggedInUserService>(("LoggedInUser", Stub.Of<ICIdUserProfile>(("Nickname", nickname)))),
            Stub.Of<IShareDeeplinkCreator>(("CreateAbsoluteWithInviter", (Func<object[], object>)(args => "https://web/" + args[0]))),
            Stub.Of<IQrLinkWrapper>(("WrapLinkWithQrParameter", (Func<object[], object>)(args => args[0] + "?qr=1"))),
            Stub.Of<IClosingDealBrokerTitleViewModel>(),
            d => new ClosingDealChartViewModel(d, trendBars, new UIThreadDataManagerFactory(), Stub.Of<IUserTimeOffsetService>(), uiThread));

        // NetProfit -2.5 with the deposit asset's 2 digits gives "-2.50" in USD, and the two hours
        // between entry and execution give "2h 00m".
        Assert.Equal((TradeSide.Buy, "Buy", "-25.0", false, "-2.50", false, "USD", "2h 00m"),
            (card.TradeSide, card.TradingDirection, card.Pips, card.IsPipsPositive, card.NetPnl, card.IsNetPnlPositive, card.NetPnlCurrency, card.Duration));
        Assert.Equal(link, card.DeeplinkToShare);
        Assert.Equal(new GetHistoricalTrendBarsRequestArguments(TimeFrame.Minute5, Opened.AddMinutes(-50), Opened.AddHours(2).AddMinutes(50), 51), requested);
        var chart = card.ChartViewModel;
        Assert.True(chart.IsDataLoaded);
        Assert.False(chart.DealHasProfit);
        // Every bar spans 1.265 to 1.275, so those are the chart's minimum and maximum, and all 45
        // bars reach the data manager.
        Assert.Equal((45, 45, 1.265, 1.275), (chart.TrendBarsCount, chart.UIThreadDataManager.RecordCount, chart.MinMax?.Min, chart.MinMax?.Max));
        Assert.Equal(new[] { (TradeSide.Buy, 1.274), (TradeSide.Sell, 1.2715) }, chart.Points.Select(p => (p.TradeSide, p.Price)));
    }
}
