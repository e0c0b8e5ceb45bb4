/*
 * Declares the disposable pending-order repository, which exposes updates through an ISimpleEvent
 * property rather than a C# event.
 */
using System;
using Mobile.Domain.Application.Events.Simple;
using Mobile.Domain.Repositories;

namespace Mobile.Domain.Trading.Orders
{
    public interface IPendingOrderRepository : IOrderRepositoryRealTimeEventsProvider, IRepositoryForContextWatcher<IOrder>, IDisposable
    {
        ISimpleEvent<OrderUpdatedEventArgs> OrderUpdatedEvent { get; }
        /// <summary>
        /// This has the same signature as IOrderRepository.OrderError, so one public event on a
        /// class implementing both interfaces satisfies both.
        /// </summary>
        event Action<OrderErrorType, IOrder> OrderError;
        event Action ItemsChanged;
    }
}
