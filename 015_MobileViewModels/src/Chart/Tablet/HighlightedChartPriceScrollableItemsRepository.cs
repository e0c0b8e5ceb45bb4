/*
 * Keeps a lock-guarded list of highlighted domain objects and raises Changed after each real
 * change, always after the lock is released. Readers get a copied array, so iterating it is
 * unaffected by later edits. SaveState snapshots the list and returns a token whose disposal puts
 * that snapshot back, so a caller can undo a batch of adds and removes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Instrumentation;

namespace Mobile.ViewModels.Chart.Tablet;

[Export(InstanceKind.Singleton, typeof(IHighlightedChartPriceScrollableItemsRepository))]
public class HighlightedChartPriceScrollableItemsRepository : IHighlightedChartPriceScrollableItemsRepository
{
    private readonly object _sync = new();
    private List<IDomainObjectWithId> _items = new();

    public IReadOnlyCollection<IDomainObjectWithId> Items
    {
        get
        {
            lock (_sync)
                return _items.ToArray();
        }
    }

    public event Action Changed;

    public void Add(IDomainObjectWithId item)
    {
        lock (_sync)
        {
            // Null and items already present, by Equals, are ignored without raising Changed.
            if (item == null || _items.Contains(item))
                return;
            _items.Add(item);
        }

        Changed?.Invoke();
    }

    public void Remove(IDomainObjectWithId item)
    {
        lock (_sync)
        {
            if (!_items.Remove(item))
                return;
        }

        Changed?.Invoke();
    }

    public IDisposable SaveState()
    {
        List<IDomainObjectWithId> saved;
        lock (_sync)
            saved = _items.ToList();

        // Example: with [A], save, add B, then dispose the token: the list is back to [A] and
        // Changed has fired twice.
        return new SavedState(this, saved);
    }

    private void Restore(List<IDomainObjectWithId> saved)
    {
        lock (_sync)
        {
            if (_items.SequenceEqual(saved))
                return;
            _items = saved;
        }

        Changed?.Invoke();
    }

    private sealed class SavedState : IDisposable
    {
        private HighlightedChartPriceScrollableItemsRepository _repository;
        private readonly List<IDomainObjectWithId> _saved;

        public SavedState(HighlightedChartPriceScrollableItemsRepository repository, List<IDomainObjectWithId> saved)
        {
            _repository = repository;
            _saved = saved;
        }

        public void Dispose()
        {
            _repository?.Restore(_saved);
            // Clearing the reference makes a second Dispose do nothing.
            _repository = null;
        }
    }
}
