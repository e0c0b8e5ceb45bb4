using Mobile.Domain.Context;
using Mobile.Domain.Legacy;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Trade;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Chart.Trades.PendingOrders;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The pending order drawn on the chart while a ticket is open is the ticket itself: dragging its lines writes the
/// ticket's entry price and stop loss, and the stop loss keeps its distance in pips when the entry price moves.
/// </summary>
public class PendingOrderDraftTests
{
    [Fact]
    public void Dragging_the_draft_s_lines_edits_the_ticket()
    {
        var symbolContext = new SymbolContext(TestSymbols.Create(bid: 1.09990m, ask: 1.10010m));
        var entryPrice = new EntryPriceContext(new EntryPrice(1.10500m));
        var stopLoss = new StopLossContext(new PriceCalculationService());
        var draft = new OrderPrototypeFactory(new PipsCalculationServiceImplementation()).Create(PendingOrderType.Stop, symbolContext,
            new Context<TradeSide>(TradeSide.Buy), new SizeContext(Size.FromVolume(10_000m, 100_000m), DefaultOrderSizeGroup.Order),
            entryPrice, stopLoss, new LanmeTorContext(new PriceCalculationService()));
        var updates = 0;
        draft.Updated += () => updates++;

        Assert.Equal(TradeCommand.BuyStop, draft.TradeCommand);
        Assert.Equal(49m, draft.Distance);
        Assert.Null(draft.StopLoss);

        using var stopLossLine = new OrderPrototypeStopLossProtection(draft);
        stopLossLine.Scroll(1.10300);
        Assert.True(stopLoss.IsEnabled);
        Assert.Equal(-20m, stopLoss.PipsValue);
        Assert.Equal(1.10300m, draft.StopLoss);

        draft.SetEntryPrice(new EntryPrice(1.10600m));
        Assert.Equal(1.10600m, entryPrice.Value.Value);
        Assert.Equal(1.10400m, draft.StopLoss);
        Assert.Equal(59m, draft.Distance);
        Assert.Equal(3, updates);
    }
}
