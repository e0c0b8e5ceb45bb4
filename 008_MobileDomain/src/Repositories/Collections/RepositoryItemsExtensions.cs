/*
 * Extension helpers that wrap repository items in derived objects: a one-shot callback for the
 * next added batch, a projected view built from a selector, and a deduplicated view.
 */
namespace Mobile.Domain.Repositories.Collections;

public static class RepositoryItemsExtensions
{
	/// <summary>
	/// Keep the returned handle and dispose it to cancel the callback if no items are ever added.
	/// </summary>
	public static IDisposable InvokeOnceWhenAdded<T>(this IRepositoryItems<T> repositoryItems,
		Action<IEnumerable<T>> action)
	{
		return new RepositoryItemsAddedListener<T>(repositoryItems, action);
	}

	public static ISelectedRepositoryItemsCollection<T, TSelected>
		AsSelected<T, TSelected>(this IRepositoryItems<T> repositoryItems,
			Func<T, TSelected> selector)
	{
		return new SelectedRepositoryItemsCollection<T, TSelected>(repositoryItems, selector);
	}

	public static IDisposableRepositoryItems<T> AsDistinct<T>(this IRepositoryItems<T> repositoryItems)
	{
		// Each call builds a new factory instance rather than using the exported singleton, so the
		// view's inner collection is still main-thread bound.
		return new DistinctRepositoryItemsCollection<T>(repositoryItems, new RepositoryItemsCollectionFactory());
	}
	
	public static IDisposableRepositoryItems<T> AsDistinct<T>(this IRepositoryItemsCollection<T> repositoryItems)
	{
		return new DistinctRepositoryItemsCollection<T>(repositoryItems, new RepositoryItemsCollectionFactory());
	}
}
