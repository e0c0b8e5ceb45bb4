/*
 * Checks the Orders tab's cancel all command against a real cancel service built over stubs. The
 * service reads the pending orders from the repository and asks the command factory for one cancel
 * command per order, which the test records. The tab asks the dialog service to confirm first, and
 * the stub's answer depends on a flag that the test flips between the two runs.
 */
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Delete;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// Cancel all on the Orders tab with two pending orders: the first commit's CancelPendingOrdersService cancels each
/// once the user confirms.
/// </summary>
public class CancelAllOrdersTests
{
    [Fact]
    public void Cancel_all_cancels_every_pending_order_once_confirmed()
    {
        // No global dispatcher is set for this test.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var orders = new[] { Stub.Of<IOrder>(("Id", 1068L)), Stub.Of<IOrder>(("Id", 1069L)) };
        // Count is 2 and each enumeration starts afresh, so the items can be read more than once.
        var items = Stub.Of<IRepositoryItems<IOrder>>(("Count", orders.Length), ("GetEnumerator", (Func<object[], object>)(_ => ((IEnumerable<IOrder>)orders).GetEnumerator())));
        var cancelled = new List<IOrder>();
        // Each cancel command request records the order it was asked for.
        var service = new CancelPendingOrdersService(
            Stub.Of<ITradeCommandFactory>(("CancelOrderCommand", (Func<object[], object>)(a => { cancelled.Add((IOrder)a[0]); return Stub.Of<ICancelOrderCommand>(); }))),
            Stub.Of<IPendingOrderRepository>(("Items", items)), Stub.Of<ITradingCommandService>());
        // The dialog stub reads this flag when it is shown, so changing it changes the next
        // answer.
        var confirms = false;
        // The tab's row collection is empty; the orders come from the repository items.
        var rows = Stub.Of<IViewModelCollection<PendingOrderViewModel>>(("GetEnumerator", (Func<object[], object>)(_ => Enumerable.Empty<PendingOrderViewModel>().GetEnumerator())));
        using var tab = new OrdersTabViewModel(Stub.Of<IPendingOrderRepository>(("Items", items)), _ => Stub.Of<ILoadingStatusViewModel>(),
            Stub.Of<IViewModelCollectionFactory>(("Create", rows)), _ => null, service,
            Stub.Of<IDialogService>(("ShowConfirmationAsync", (Func<object[], object>)(_ => Task.FromResult(DialogResult.Success(confirms))))),
            new MobileRelayCommandFactory(null));

        // Visible because the repository holds orders.
        Assert.True(tab.IsCancelAllCommandVisible);
        // Answered Cancel: nothing is cancelled.
        tab.CancelAllCommand.Execute();
        Assert.Empty(cancelled);

        confirms = true;
        tab.CancelAllCommand.Execute();
        // Both orders get one command each, in repository order.
        Assert.Equal(orders, cancelled);
        // Busy until the cancels are done.
        Assert.False(tab.CancelAllCommand.CanExecute());
    }
}
