/*
 * Exported factory that builds repository context watchers, pairing order contexts with the
 * pending order repository and position contexts with the position repository. Both repositories
 * are injected once and shared by every watcher it creates. Each watcher subscribes to its
 * repository's events until it is disposed.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Instrumentation.ContextWatcher;

[Export(typeof(IRepositoryContextWatcherFactory))]
public sealed class RepositoryContextWatcherFactory : IRepositoryContextWatcherFactory
{
    private readonly IPendingOrderRepository _pendingOrderRepository;
    private readonly IPositionRepository _positionRepository;

    public RepositoryContextWatcherFactory(IPendingOrderRepository pendingOrderRepository, IPositionRepository positionRepository)
    {
        _pendingOrderRepository = pendingOrderRepository;
        _positionRepository = positionRepository;
    }

    public IRepositoryContextWatcher<IOrder> CreateForOrder(IContext<IOrder> orderContext)
    {
        return new RepositoryContextWatcher<IOrder>(orderContext, _pendingOrderRepository);
    }

    public IRepositoryContextWatcher<IPosition> CreateForPosition(IPositionContext orderContext)
    {
        return new RepositoryContextWatcher<IPosition>(orderContext, _positionRepository);
    }
}
