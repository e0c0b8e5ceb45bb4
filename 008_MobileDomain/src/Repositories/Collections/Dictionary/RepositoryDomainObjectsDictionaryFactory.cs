/*
 * A singleton factory for dictionaries of domain objects keyed by Id. It has an unsorted and a
 * sorted variant, each with or without starting items. A starting set that contains two objects
 * with the same Id throws ArgumentException.
 */
using Core.Container;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Repositories.Collections.Dictionary.Sorted;

namespace Mobile.Domain.Repositories.Collections.Dictionary;

[Export(InstanceKind.Singleton, As = typeof(IRepositoryDomainObjectsDictionaryFactory))]
public class RepositoryDomainObjectsDictionaryFactory : IRepositoryDomainObjectsDictionaryFactory
{
	public IRepositoryDomainObjectsDictionary<T> Create<T>(IEnumerable<T> items) where T : IDomainObjectWithId
	{
		return new RepositoryDomainObjectsDictionary<T>(items);
	}

	public IRepositoryDomainObjectsDictionary<T> Create<T>() where T : IDomainObjectWithId
	{
		return new RepositoryDomainObjectsDictionary<T>();
	}

	/// <summary>
	/// The sorted variant stores items in a SortedDictionary, so Keys come back in ascending Id
	/// order.
	/// </summary>
	public IRepositoryDomainObjectsDictionary<T> CreateSorted<T>(IEnumerable<T> items) where T : IDomainObjectWithId
	{
		return new RepositoryDomainObjectsSortedDictionary<T>(items);
	}

	public IRepositoryDomainObjectsDictionary<T> CreateSorted<T>() where T : IDomainObjectWithId
	{
		return new RepositoryDomainObjectsSortedDictionary<T>();
	}
}
