using Core.Container;
using Core.Tools;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Context;
using Mobile.Domain.Equality;
using Mobile.Domain.Legacy;
using Mobile.Domain.Listeners;
using Mobile.Domain.Localization;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.ProtectionFactories.MarketOrder;
using Mobile.ViewModels.ValueSources.Profit;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The stop loss and take profit editors of a new market order, made by the program's container:
/// prices in pips from the quote the order enters at (a buy's ask, a sell's bid), and the stop loss
/// validator's market rules. EURUSD-like symbol, bid 1.10000, ask 1.10020, minimum stop loss 5 pips.
/// </summary>
public class MarketOrderProtectionTests
{
    private readonly ExportContainer _container = new([typeof(MarketOrderStopLossViewModelFactory).Assembly, typeof(PriceCalculationService).Assembly]);
    private readonly SymbolContext _symbol = new(TestSymbols.Create(bid: 1.10000m, ask: 1.10020m, minStopLossDistance: 50m));
    private readonly SizeContext _size = new(Size.FromVolume(10_000m, 100_000m), DefaultOrderSizeGroup.Order);

    public MarketOrderProtectionTests()
    {
        InfrastructureServices.MainThreadDispatcher ??= Stub.Of<IMainThreadDispatcher>();
        // The editors' profit lines, account and culture are not looked at here.
        _container.RegisterInstance(Stub.Of<IProfitValuesFactory>(
            ("GrossProfitInDepositAsset", Stub.Of<IFormattedGrossProfitInDepositAssetValueSource>()),
            ("GrossProfitInBalancePercentageAsString", Stub.Of<IValueSourcePerDependency<string>>())));
        _container.RegisterInstance(Stub.Of<ITradingAccountInfoRepository>(
            ("TradingAccountInfo", Stub.Of<ITradingAccountInfo>(("UpdatedEvent", Stub.Of<IEvent<IUpdatedEventListener>>())))));
        _container.RegisterInstance(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", Stub.Of<IEvent<ICurrentCultureChangedListener>>())));
        _container.RegisterInstance(Stub.Of<IBuildConfiguration>());
    }

    [Theory]
    [InlineData(TradeSide.Buy, 1.09920, 1.10120)]
    [InlineData(TradeSide.Sell, 1.10100, 1.09900)]
    public void Protections_in_pips_are_priced_from_the_side_s_entry_quote(TradeSide side, decimal stopLossPrice, decimal takeProfitPrice)
    {
        var tradeSide = new Context<TradeSide>(side);
        using var stopLoss = _container.Resolve<IMarketOrderStopLossViewModelFactory>()
            .Create(_symbol, _size, tradeSide, new StopLossContext(new PriceCalculationService()));
        using var takeProfit = _container.Resolve<IMarketOrderLanmeTorViewModelFactory>()
            .Create(_symbol, tradeSide, new LanmeTorContext(new PriceCalculationService()), _size);

        stopLoss.IsEnabled = takeProfit.IsEnabled = true;
        stopLoss.PipsValue = -10m;
        takeProfit.PipsValue = 10m;

        Assert.Equal((stopLossPrice, takeProfitPrice), (stopLoss.EstimatedPriceViewModel.Value, takeProfit.EstimatedPriceViewModel.Value));
    }

    [Fact]
    public void The_stop_loss_must_keep_the_minimum_distance_on_the_losing_side()
    {
        using var stopLoss = _container.Resolve<IMarketOrderStopLossViewModelFactory>()
            .Create(_symbol, _size, new Context<TradeSide>(TradeSide.Buy), new StopLossContext(new PriceCalculationService()));
        stopLoss.IsEnabled = true;

        string ErrorAt(decimal pips)
        {
            stopLoss.PipsValue = pips;
            stopLoss.RefreshErrors();
            return stopLoss.Errors[nameof(stopLoss.PipsValue)];
        }

        // Stop loss pips count down from the entry price: -5 keeps the minimum, -4.9 is too close, +3 on the wrong side.
        Assert.Equal("", ErrorAt(-5m));
        Assert.Equal(MobileStrings.StopLossLevelShouldBeLowerThanBid, ErrorAt(-4.9m));
        Assert.Equal(MobileStrings.StopLossLevelShouldBeLowerThanBid, ErrorAt(3m));
    }
}
