/*
 * Tracks one item, which may be null, chosen by the settable ItemId. It signals updates,
 * replacements, or either.
 */
using Mobile.Domain.Application.Ready;
using System;

namespace Mobile.Domain.Repositories
{
    public interface IRepositoryItemProvider<out T> : IReadyStatusProviderExtended, IDisposable
        where T : class
    {
        T? Item { get; }

        long ItemId { get; set; }

        event Action ItemUpdatedOrReplaced;

        event Action ItemUpdated;

        event Action ItemReplaced;
    }
}
