/*
 * Asynchronously builds an order context from a position id and takes a cancellation token; the
 * result may be null.
 */
using Mobile.Domain.Trading.Orders;
using Core.Tools.Cancellation;
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Instrumentation.ContextWatcher;

public interface IOrderRepositoryContextFactory
{
    Task<IContext<IOrder>?> CreateAsync(long initialPositionId, IPublicCancellationToken cancellationToken);
}
