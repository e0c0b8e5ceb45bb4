/*
 * Creates joint collections over several item sources. Each one is given the shared
 * item-collection factory this factory was constructed with.
 */
using Core.Container;

namespace Mobile.Domain.Repositories.Collections.Joint;

[Export(InstanceKind.Singleton, typeof(IJointRepositoryItemsCollectionFactory))]
public class JointRepositoryItemsCollectionFactory : IJointRepositoryItemsCollectionFactory
{
	private readonly IRepositoryItemsCollectionFactory _repositoryItemsCollectionFactory;

	public JointRepositoryItemsCollectionFactory(IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory)
	{
		_repositoryItemsCollectionFactory = repositoryItemsCollectionFactory;
	}

	public IJointRepositoryItemsCollection<T> Create<T>(params IRepositoryItems<T>[] itemsCollections)
	{
		// The params array is passed on as given; a call with no arguments gives an empty array,
		// not null.
		return new JointRepositoryItemsCollection<T>(itemsCollections, _repositoryItemsCollectionFactory);
	}
}
