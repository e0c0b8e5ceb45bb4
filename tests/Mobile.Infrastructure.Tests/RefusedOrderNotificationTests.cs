using Core.Protobuf.Server.Common;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Domain.Application.Events.Simple;
using Mobile.Domain.Promises.Requests;
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;
using Mobile.Infrastructure.Server.Trading;
using Mobile.Infrastructure.Server.Trading.Create;
using Mobile.Infrastructure.Trading;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Notifications.PopupNotifications;
using Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading;
using Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading.Formatting;

namespace Mobile.Infrastructure.Tests;

public class RefusedOrderNotificationTests
{
    /// <summary>
    /// A market order is announced by the trading command service as the supervisor does it; the server answers
    /// the request with an order error event, and the order's notification turns from "being filled" to the refusal.
    /// </summary>
    [Fact]
    public void A_market_order_the_server_refuses_ends_its_notification_with_the_refusal()
    {
        Action<OperationResultArgs> answer = null;
        var request = Fake<IServerRequest>.Create(
            ("get_ClientMessageId", _ => "cm_1"),
            ("add_Complete", a => answer = (Action<OperationResultArgs>)a[0]));
        var communicator = Fake<ICommunicator>.Create(("get_IsReady", _ => true), ("SendRequest", _ => request));
        var symbol = Fake<ISymbol>.Create(("get_Name", _ => "EURUSD"), ("get_Id", _ => 1L));
        var command = new MarketOrderCommand("channel", "orderWindow", TradeSide.Buy, symbol, Size.FromVolume(10_000_000m, 100_000m),
            null, null, null, null, null, communicator, AccountType.Hedged, null, null,
            Fake<IProtoExecutionEventErrorExtractor>.Create(), null,
            Fake<IAdditionalChannelProvider>.Create(("GetAdditionalChannels", _ => Array.Empty<ProtoAdditionalChannel>())));
        var formatting = new TradeCommandFormattingService(Fake<ISizeFormatter>.Create(("Format", _ => "10m")), Fake<IBuildConfiguration>.Create());
        var service = new TradingCommandService(new TradeErrorProcessingService(), new PostponeCommandStrategy());
        TradeCommandPopupNotification notification = null;
        service.CommandExecuting += c => notification = new TradeCommandPopupNotification(c, Fake<IPopupNotificationService>.Create(), formatting);
        var stateChanges = 0;

        service.ExecuteCommandWithNotification(command);
        notification.StateChanged += _ => stateChanges++;
        Assert.Equal("Your request to BUY 10m of EURUSD is being filled.", notification.Description);

        answer(new OperationResultArgs(OperationResult.Success, new ProtoOrderErrorEvent { ErrorCode = "NOT_ENOUGH_MONEY", Description = "NOT_ENOUGH_MONEY" }));

        Assert.Equal(1, stateChanges);
        Assert.Equal(PopupNotificationState.Error, notification.State);
        Assert.Equal("Insufficient funds", notification.Caption);
        Assert.Equal("Your request to BUY 10m of EURUSD was not sent because of insufficient funds in your account.", notification.Description);
    }

    /// <summary>
    /// A pending order that leaves the list filled gets the filled notification; one the user cancelled gets none from
    /// the supervisor (its cancel command tells of it), and no notification is made of an order without a fill price.
    /// </summary>
    [Fact]
    public void Only_a_filled_pending_order_leaving_the_list_gets_the_filled_notification()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var items = new RepositoryItemsCollection<IOrder>(ThreadKind.Main);
        var orders = Fake<IPendingOrderRepository>.Create(("get_Items", _ => items), ("get_OrderUpdatedEvent", _ => new SimpleEvent<OrderUpdatedEventArgs>(ThreadKind.Main)));
        var filled = new List<IOrder>();
        using var supervisor = new MobileTradePopupsSupervisor(Fake<ITradingCommandService>.Create(), orders, Fake<IPositionRepository>.Create(), null, null,
            order => { filled.Add(order); return Fake<IPendingOrderFilledNotification>.Create(); }, null, null, null);
        var cancelled = Fake<IOrder>.Create(("get_Id", _ => 1069L), ("get_Status", _ => OrderStatus.Cancelled));
        var executed = Fake<IOrder>.Create(("get_Id", _ => 1068L), ("get_Status", _ => OrderStatus.Filled));
        items.AddRange([cancelled, executed]);

        items.Remove(cancelled);
        Assert.Empty(filled);

        items.Remove(executed);
        Assert.Same(executed, Assert.Single(filled));
    }

    /// <summary>
    /// Orders that leave the list together are told of one by one: a cancelled one before a filled one does not keep
    /// the filled one from its notification.
    /// </summary>
    [Fact]
    public void A_filled_pending_order_leaving_the_list_with_a_cancelled_one_gets_the_filled_notification()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var items = new RepositoryItemsCollection<IOrder>(ThreadKind.Main);
        var orders = Fake<IPendingOrderRepository>.Create(("get_Items", _ => items), ("get_OrderUpdatedEvent", _ => new SimpleEvent<OrderUpdatedEventArgs>(ThreadKind.Main)));
        var filled = new List<IOrder>();
        using var supervisor = new MobileTradePopupsSupervisor(Fake<ITradingCommandService>.Create(), orders, Fake<IPositionRepository>.Create(), null, null,
            order => { filled.Add(order); return Fake<IPendingOrderFilledNotification>.Create(); }, null, null, null);
        var cancelled = Fake<IOrder>.Create(("get_Id", _ => 1069L), ("get_Status", _ => OrderStatus.Cancelled));
        var executed = Fake<IOrder>.Create(("get_Id", _ => 1068L), ("get_Status", _ => OrderStatus.Filled));
        items.AddRange([cancelled, executed]);

        items.RemoveRange([cancelled, executed]);

        Assert.Same(executed, Assert.Single(filled));
    }
}
