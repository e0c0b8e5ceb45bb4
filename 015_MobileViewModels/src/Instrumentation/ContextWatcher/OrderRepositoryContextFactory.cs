/*
 * Builds an order context for a given id by waiting until the pending-order repository is ready,
 * finding the item whose Id equals initialPositionId and wrapping it in a new context. It returns
 * null when no item matches.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Trading.Orders;
using Core.Tools.Cancellation;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;

namespace Mobile.ViewModels.Instrumentation.ContextWatcher;

[Export(typeof(IOrderRepositoryContextFactory))]
public sealed class OrderRepositoryContextFactory : IOrderRepositoryContextFactory
{
    private readonly IPendingOrderRepository _repository;

    public OrderRepositoryContextFactory(IPendingOrderRepository repository)
    {
        _repository = repository;
    }

    public async Task<IContext<IOrder>?> CreateAsync(long initialPositionId,
                                                     IPublicCancellationToken cancellationToken)
    {
        // Awaited first so Items is read only after the repository reports ready.
        await _repository.ReadyAsync(cancellationToken);

        IOrder? initialItem = _repository.Items.FirstOrDefault(item => item.Id == initialPositionId);

        return initialItem is null ? null : new Context<IOrder>(initialItem);
    }
}
