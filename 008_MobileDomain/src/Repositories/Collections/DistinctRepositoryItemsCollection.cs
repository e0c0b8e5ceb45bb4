/*
 * Keeps a deduplicated mirror of a source item collection, seeded from the distinct source items
 * and then kept in step by handling the source's item events. Added batches are stripped of their
 * own duplicates and of items already present. A removal drops an item only once the source holds
 * no copy of it. Enumeration, count and all event subscriptions go to the inner collection, so
 * subscribers see only deduplicated changes, and Dispose detaches from the source and disposes it
 * when it is disposable.
 */
using Mobile.Domain.Application.Events;
using Mobile.Domain.TestInstrumentation;
using Core.Tools.Extensions;

namespace Mobile.Domain.Repositories.Collections;

public sealed class DistinctRepositoryItemsCollection<T> : MemoryTrackingObject, IDistinctRepositoryItemsCollection<T>
{
	private readonly IRepositoryItemsCollection<T> _internalCollection;
	private readonly IRepositoryItems<T> _sourceItems;

	public DistinctRepositoryItemsCollection(IRepositoryItems<T> sourceItems,
		IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory)
	{
		_sourceItems = sourceItems;
		_internalCollection = repositoryItemsCollectionFactory.Create(_sourceItems.Distinct());
		// Registers this instance so source clears, additions and removals reach the three On*
		// handlers below.
		_sourceItems.ItemsEvents.AddListener(this, true);
	}


	public IEnumerator<T> GetEnumerator()
	{
		return _internalCollection.GetEnumerator();
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public int Count => _internalCollection.Count;

	public IEvent<IRepositoryItemsEventsListener<T>> ItemsEvents => _internalCollection.ItemsEvents;
	public IEvent<IRepositoryItemsChangedEventListener> ChangedEvent => _internalCollection.ChangedEvent;

	public event Action? Cleared
	{
		add => _internalCollection.Cleared += value;
		remove => _internalCollection.Cleared -= value;
	}

	public event RepositoryItemsAddedEventHandler<T>? ItemsAdded
	{
		add => _internalCollection.ItemsAdded += value;
		remove => _internalCollection.ItemsAdded -= value;
	}

	public event RepositoryItemsRemovedEventHandler<T>? ItemsRemoved
	{
		add => _internalCollection.ItemsRemoved += value;
		remove => _internalCollection.ItemsRemoved -= value;
	}

	public event Action? Changed
	{
		add => _internalCollection.Changed += value;
		remove => _internalCollection.Changed -= value;
	}

	public void OnCollectionCleared()
	{
		_internalCollection.Clear();
	}

	public void OnItemsAdded(IReadOnlyCollection<T> items)
	{
		// For a batch [b, b, c] where c is already held, only one b is added.
		var distinctValuesToAdd = items
			.Distinct()
			.Where(item => !_internalCollection.Contains(item));
		_internalCollection.AddRange(distinctValuesToAdd);
	}

	public void OnItemsRemoved(IReadOnlyCollection<T> items)
	{
		// If the source held [a, a] and one a is removed, the source still contains a, so the
		// mirror keeps it.
		_internalCollection.RemoveRange(items.Distinct().Where(item => !_sourceItems.Contains(item)));
	}

	public void Dispose()
	{
		_sourceItems.ItemsEvents.RemoveListener(this);
		_sourceItems.DisposeIfDisposable();
	}
}
