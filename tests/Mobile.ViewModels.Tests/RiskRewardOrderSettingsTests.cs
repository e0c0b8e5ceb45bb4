using Core.Tools.System;
using Mobile.Domain.Chart.JsonObjects;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The order settings sheet's type row, as its view shows it (its options, each with its command): a buy drawing whose
/// entry is below the ask takes Market as chosen, and a Stop (a buy stop cannot be below the ask) as a Limit.
/// </summary>
public class RiskRewardOrderSettingsTests
{
    [Fact]
    public void The_type_row_writes_the_chosen_type_and_a_buy_stop_below_the_ask_becomes_a_limit()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        // A stub dispatcher that an earlier test left would queue the options' commands instead of running them.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var drawing = new MainThreadRiskRewardDrawingPrototype("EURUSD", "rr", MagnetType.None, TradeSide.Buy, 100_000m,
            default(Argb), 1, 0, 30, default(Argb), 1, 0, 30, RiskRewardCalculationMode.Risk);
        drawing.MiddleLeftPoint.Price = 1.09;
        using var type = new RiskRewardOrderTypeParameterViewModel(drawing, new MobileRelayCommandFactory(null),
            new SymbolContext(TestSymbols.Create(bid: 1.1m, ask: 1.1002m)));
        IRiskRewardChoiceParameterViewModel row = type;

        row.Options.Single(o => o.Title == "Market").SelectCommand.Execute();
        Assert.Equal(RiskRewardOrderType.Market, drawing.OrderType);

        row.Options.Single(o => o.Title == "Stop").SelectCommand.Execute();
        Assert.Equal(RiskRewardOrderType.Limit, drawing.OrderType);
        Assert.True(row.Options.Single(o => o.Title == "Limit").IsSelected);
    }
}
