using Mobile.Domain.Trading.Orders;

namespace Mobile.ViewModels.Instrumentation.ContextWatcher;

public interface IOrderRepositoryContextFactory
{
    Task<IContext<IOrder>?> CreateAsync(long initialPositionId, IPublicCancellationToken cancellationToken);
}
