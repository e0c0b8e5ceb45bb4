/*
 * Declares the order repository, which adds the order list and list-level events to loading and
 * ready status. It also declares the real-time events interface that it shares with the
 * pending-order repository.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories;

namespace Mobile.Domain.Trading.Orders
{
    public interface IOrderRepository : ILoadingStatusProvider, IReadyStatusProvider, IOrderRepositoryRealTimeEventsProvider
    {
        IEnumerable<IOrder> Orders { get; }
        event Action Cleared;
        /// <summary>
        /// OrdersAdded hands over a batch of orders on each raise, while OrderUpdated and
        /// OrderError each concern one order.
        /// </summary>
        event Action<IEnumerable<IOrder>> OrdersAdded;
        event Action<OrderUpdatedEventArgs> OrderUpdated;
        event Action<OrderErrorType, IOrder> OrderError;
    }

    public interface IOrderRepositoryRealTimeEventsProvider
    {
        event Action<IOrder> OrderCreated;
        event Action<OrderCancelledEventArgs> OrderCancelled;
        event Action<OrderFilledEventArgs> OrderFilled;
    }
}
