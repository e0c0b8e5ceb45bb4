/*
 * Read-only, covariant observable collection that reports clears, batch additions, batch removals
 * and a general change. These arrive either as plain events or through listener subscriptions via
 * IEvent.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Application.Events;

namespace Mobile.Domain.Repositories.Collections
{
    public interface IRepositoryItems<out T> : IReadOnlyCollection<T>
    {
        IEvent<IRepositoryItemsEventsListener<T>> ItemsEvents { get; }

        IEvent<IRepositoryItemsChangedEventListener> ChangedEvent { get; }

        event Action Cleared;
        event RepositoryItemsAddedEventHandler<T> ItemsAdded;
        event RepositoryItemsRemovedEventHandler<T> ItemsRemoved;
        event Action Changed;
    }
    
    /// <summary>
    /// The added and removed handlers receive each batch as one read-only collection rather than
    /// one call per item.
    /// </summary>
    public delegate void RepositoryItemsAddedEventHandler<in T>(IReadOnlyCollection<T> newItems);

    public delegate void RepositoryItemsRemovedEventHandler<in T>(IReadOnlyCollection<T> removedItems);
}
