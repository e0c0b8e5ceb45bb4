using Mobile.Domain.Instrumentation;

namespace Mobile.Domain.Repositories.Collections.Dictionary.Sorted;

/// <summary>
/// Dictionary of domain objects with id's which are sorted by id.
/// </summary>
public class RepositoryDomainObjectsSortedDictionary<T> : RepositoryItemsSortedDictionary<long, T>, IRepositoryDomainObjectsDictionary<T> where T : IDomainObjectWithId
{
    public RepositoryDomainObjectsSortedDictionary(IEnumerable<T> items) : base(items, arg => arg.Id)
    {

    }

    public RepositoryDomainObjectsSortedDictionary() : this(Enumerable.Empty<T>())
    {

    }
}
