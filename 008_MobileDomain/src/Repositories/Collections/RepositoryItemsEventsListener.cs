/*
 * Adapts three delegates to the repository events listener interface, passing each clear, add or
 * remove notification straight to the matching delegate.
 */
namespace Mobile.Domain.Repositories.Collections;

public class RepositoryItemsEventsListener<T> : IRepositoryItemsEventsListener<T>
{
	private readonly Action _onCollectionCleared;
	private readonly Action<IEnumerable<T>> _onItemsAdded;
	private readonly Action<IEnumerable<T>> _onItemsRemoved;

	public RepositoryItemsEventsListener(Action<IEnumerable<T>> onItemsAdded,
		Action<IEnumerable<T>> onItemsRemoved,
		Action onCollectionCleared)
	{
		_onItemsAdded = onItemsAdded;
		_onItemsRemoved = onItemsRemoved;
		_onCollectionCleared = onCollectionCleared;
	}

	public void OnCollectionCleared()
	{
		_onCollectionCleared();
	}

	/// <summary>
	/// The read-only batch is handed on as a plain enumerable, so the delegate sees the same items
	/// without the count.
	/// </summary>
	public void OnItemsAdded(IReadOnlyCollection<T> items)
	{
		_onItemsAdded(items);
	}

	public void OnItemsRemoved(IReadOnlyCollection<T> items)
	{
		_onItemsRemoved(items);
	}
}
