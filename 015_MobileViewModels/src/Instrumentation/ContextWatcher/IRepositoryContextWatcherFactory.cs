/*
 * Creates a context watcher for an order from an order context, or a watcher for a position from
 * an IPositionContext.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Instrumentation.ContextWatcher;

public interface IRepositoryContextWatcherFactory
{
    IRepositoryContextWatcher<IOrder> CreateForOrder(IContext<IOrder> orderContext);
    IRepositoryContextWatcher<IPosition> CreateForPosition(IPositionContext orderContext);
}
