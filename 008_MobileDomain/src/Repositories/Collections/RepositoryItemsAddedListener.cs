/*
 * Runs a callback for the first batch added to a repository collection and then unsubscribes, so
 * later batches are ignored; disposing it before any addition cancels it.
 */
namespace Mobile.Domain.Repositories.Collections;

public class RepositoryItemsAddedListener<T> : IDisposable
{
	private readonly Action<IEnumerable<T>> _action;
	private readonly IRepositoryItems<T> _repositoryItems;

	public RepositoryItemsAddedListener(IRepositoryItems<T> repositoryItems,
		Action<IEnumerable<T>> action)
	{
		_repositoryItems = repositoryItems;
		_action = action;
		_repositoryItems.ItemsAdded += OnItemsAdded;
	}

	private void OnItemsAdded(IEnumerable<T> newItems)
	{
		_action(newItems);
		Dispose();
	}

	public void Dispose()
	{
		_repositoryItems.ItemsAdded -= OnItemsAdded;
	}
}
