using Core.Tools;
using Core.Tools.System;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Localization;
using Mobile.Domain.Sizes;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.Validation;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// A risk/reward drawing keeps its order size as a volume (its chart strategies and the restoring of its lines read it
/// so); the calculation sheet's size row shows it in the symbol's lots and writes lots back as a volume. Its money row
/// writes a valid money value to the drawing and keeps one that it refuses out of it. A new entry price keeps the stop and
/// target, and the drawing saves their distances from it and the size, as a drag does. A typed stop loss is saved so too,
/// and the amount at risk follows it at the same size.
/// </summary>
public class RiskRewardSizeParameterTests
{
    [Fact]
    public void The_size_row_shows_the_drawings_volume_in_lots_and_writes_lots_back_as_a_volume()
    {
        var drawing = new MainThreadRiskRewardDrawingPrototype("EURUSD", "rr", MagnetType.None, TradeSide.Buy, 200_000m,
            default(Argb), 1, 0, 30, default(Argb), 1, 0, 30, RiskRewardCalculationMode.Risk);
        using var size = new RiskRewardSizeParameterViewModel(drawing, null, null, null, null, null, null,
            new SymbolContext(TestSymbols.Create(bid: 1.1m, ask: 1.1002m)),
            Stub.Of<IUISizeKindProvider>(("GetSizeKind", (Func<object[], object>)(_ => UISizeKind.Lot))), Stub.Of<Mobile.ViewModels.Localization.IBrokerSpecificStringsProvider>(), null);

        Assert.Equal(2m, size.Value);

        size.Value = 3;

        Assert.Equal(300_000m, drawing.Size);
    }

    [Fact]
    public void The_money_row_keeps_a_refused_value_out_of_the_drawing_and_writes_the_next_valid_one()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        // Posted work (the validation of a change) never runs here.
        InfrastructureServices.MainThreadDispatcher = Stub.Of<IMainThreadDispatcher>();
        var drawing = new MainThreadRiskRewardDrawingPrototype("US500", "rr", MagnetType.None, TradeSide.Buy, 1000m,
            default(Argb), 1, 0, 30, default(Argb), 1, 0, 30, RiskRewardCalculationMode.Risk);
        using var money = new RiskRewardCalculationValuesParameterViewModel(drawing, Stub.Of<Mobile.Domain.Account.IAccountCalculatedInfoProvider>(),
            Stub.Of<Mobile.Domain.Account.ITradingAccountInfoRepository>(), Stub.Of<Mobile.Domain.Assets.DepositAsset.IDepositAssetProvider>(), null,
            new RiskRewardCalculationValuesParameterViewModelValidator(),
            new ValidationAdapterFactory(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>()))),
            null, Stub.Of<IRiskRewardSizeParameterViewModel>(), Stub.Of<IRiskRewardPriceParameterViewModel>());

        money.Value = 0;
        Assert.True(money.HasErrors);
        Assert.NotEqual(0m, drawing.ProfitValue);

        money.Value = 1500;
        Assert.Equal(1500m, drawing.ProfitValue);
    }

    [Fact]
    public void A_new_entry_price_keeps_the_lines_and_saves_their_distances_from_it_and_the_size()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        InfrastructureServices.MainThreadDispatcher = Stub.Of<IMainThreadDispatcher>();
        var drawing = new MainThreadRiskRewardDrawingPrototype("EURUSD", "rr", MagnetType.None, TradeSide.Buy, 1_000_000m,
            default(Argb), 1, 0, 30, default(Argb), 1, 0, 30, RiskRewardCalculationMode.Risk) { ProfitValue = -1000m };
        (drawing.TopLeftPoint.Price, drawing.MiddleLeftPoint.Price, drawing.BottomLeftPoint.Price) = (1.1020, 1.1000, 1.0990);
        using var entry = new EntryPriceRiskRewardPriceParameterViewModel(drawing, "Entry price",
            Stub.Of<Chart.Symbol.IFullScreenChartSymbolProvider>(("Symbol", TestSymbols.Create(bid: 1.1m, ask: 1.1002m))),
            new Mobile.Domain.Trade.Calculations.PipsCalculationServiceImplementation(), new RiskRewardValueCalculationService(),
            Stub.Of<Mobile.Domain.Account.ITradingAccountInfoRepository>(("TradingAccountInfo", Stub.Of<Mobile.Domain.Account.ITradingAccountInfo>())),
            Stub.Of<Mobile.Domain.Exchangers.IDepositDeferExchangerWrapperFactory>(), Stub.Of<Mobile.Domain.Account.IAccountCalculatedInfoProvider>(),
            Stub.Of<IUISizeKindProvider>(("GetSizeKind", (Func<object[], object>)(_ => UISizeKind.Lot))),
            Stub.Of<Mobile.Domain.Assets.DepositAsset.IDepositAssetProvider>(), new RiskRewardGetStepsForValidSizeService(),
            Stub.Of<Mobile.Domain.Trade.Calculations.IProfitCalculationService>(), new Commands.MobileRelayCommandFactory(null),
            Stub.Of<IThreadSafeContext<Mobile.Domain.Chart.ChartOption>>(), Stub.Of<Controls.Alerts.IAlertMessageService>(),
            Stub.Of<Services.Vibration.IVibrationService>());

        // 1000 at risk over 15 pips is 6.6667 lots: the entry goes to the distance of 6.67 lots (a step is 0.01 lot) from the stop.
        entry.Value = 1.1005m;

        Assert.Equal((1.1020, 1.0990), (drawing.TopLeftPoint.Price, drawing.BottomLeftPoint.Price));
        Assert.Equal(667_000m, drawing.Size);
        Assert.Equal(14.99m, Math.Round(drawing.RiskDistance!.Value, 2));
        Assert.Equal(15.01m, Math.Round(drawing.RewardDistance!.Value, 2));
    }

    [Fact]
    public void A_typed_stop_loss_saves_the_distances_and_the_amount_at_risk_follows_it()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        InfrastructureServices.MainThreadDispatcher = Stub.Of<IMainThreadDispatcher>();
        var drawing = new MainThreadRiskRewardDrawingPrototype("EURUSD", "rr", MagnetType.None, TradeSide.Buy, 1_000_000m,
            default(Argb), 1, 0, 30, default(Argb), 1, 0, 30, RiskRewardCalculationMode.Risk) { ProfitValue = -1000m };
        (drawing.TopLeftPoint.Price, drawing.MiddleLeftPoint.Price, drawing.BottomLeftPoint.Price) = (1.1020, 1.1000, 1.0990);
        using var stopLoss = new ProtectionRiskRewardPriceParameterViewModel(drawing, Mobile.Domain.Protection.ProtectionType.Risk, "Stop loss",
            Stub.Of<Chart.Symbol.IFullScreenChartSymbolProvider>(("Symbol", TestSymbols.Create(bid: 1.1m, ask: 1.1002m))),
            new Mobile.Domain.Trade.Calculations.PipsCalculationServiceImplementation(), null, null, null, null, null, null, null, null, null,
            Stub.Of<IThreadSafeContext<Mobile.Domain.Chart.ChartOption>>(), Stub.Of<Controls.Alerts.IAlertMessageService>(),
            Stub.Of<Services.Vibration.IVibrationService>(), new RiskRewardPriceSlParameterViewModelValidator(drawing),
            new ValidationAdapterFactory(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>()))));

        // The stop 10 pips below the entry risks 1000; typed 30 pips below, it risks 3000 at the same size.
        stopLoss.Value = 1.0970m;

        Assert.Equal(1.0970, drawing.BottomLeftPoint.Price);
        Assert.Equal((30m, 20m), (Math.Round(drawing.RiskDistance!.Value, 2), Math.Round(drawing.RewardDistance!.Value, 2)));
        Assert.Equal((-3000m, 1_000_000m), (drawing.ProfitValue, drawing.Size));
    }
}
