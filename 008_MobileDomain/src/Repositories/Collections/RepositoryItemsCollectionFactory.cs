/*
 * Singleton factory that creates repository item collections bound to the main thread, either
 * empty or seeded with the given items.
 */
using Core.Container;
using Core.Tools.Threading;

namespace Mobile.Domain.Repositories.Collections;

[Export(InstanceKind.Singleton, typeof(IRepositoryItemsCollectionFactory))]
public class RepositoryItemsCollectionFactory: IRepositoryItemsCollectionFactory
{
	public IRepositoryItemsCollection<T> Create<T>()
	{
		return new RepositoryItemsCollection<T>(Enumerable.Empty<T>(), ThreadKind.Main);
	}

	public IRepositoryItemsCollection<T> Create<T>(IEnumerable<T>? items)
	{
		return new RepositoryItemsCollection<T>(items, ThreadKind.Main);
	}
}
