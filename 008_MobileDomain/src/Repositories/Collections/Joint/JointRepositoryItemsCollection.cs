using Mobile.Domain.Application.Events;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.Domain.Repositories.Collections.Joint;

/// <summary>
/// The items of all sources, source by source in the order given, kept in step with their add, remove and clear
/// notifications. Enumeration, Count and all events come from the internal collection.
/// </summary>
public sealed class JointRepositoryItemsCollection<T> : MemoryTrackingObject, IJointRepositoryItemsCollection<T>
{
	private readonly IRepositoryItemsCollection<T> _internalCollection;
	private readonly IRepositoryItems<T>[] _sources;
	private readonly RepositoryItemsEventsListener<T> _listener;

	public JointRepositoryItemsCollection(IRepositoryItems<T>[] sources,
		IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory)
	{
		_sources = sources;
		_internalCollection = repositoryItemsCollectionFactory.Create(_sources.SelectMany(source => source).ToArray());
		_listener = new RepositoryItemsEventsListener<T>(
			items => _internalCollection.AddRange(items.ToArray()),
			items => _internalCollection.RemoveRange(items.ToArray()),
			OnSourceCleared);
		foreach (var source in _sources)
		{
			source.ItemsEvents.AddListener(_listener, false);
		}
	}

	public IEnumerator<T> GetEnumerator() => _internalCollection.GetEnumerator();

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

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

	/// <summary>
	/// One source was emptied: the joint items are rebuilt from what the sources hold now.
	/// </summary>
	private void OnSourceCleared()
	{
		_internalCollection.Clear();
		_internalCollection.AddRange(_sources.SelectMany(source => source).ToArray());
	}

	/// <summary>
	/// Stops following the sources; the sources stay with their owners.
	/// </summary>
	public void Dispose()
	{
		foreach (var source in _sources)
		{
			source.ItemsEvents.RemoveListener(_listener);
		}
	}
}
