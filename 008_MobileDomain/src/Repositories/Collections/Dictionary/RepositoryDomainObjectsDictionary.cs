/*
 * A repository dictionary of domain objects keyed by their long Id. The parameterless constructor
 * starts with an empty item set.
 */
using Mobile.Domain.Instrumentation;

namespace Mobile.Domain.Repositories.Collections.Dictionary;

public class RepositoryDomainObjectsDictionary<T> : RepositoryItemsDictionary<long, T>, IRepositoryDomainObjectsDictionary<T> where T : IDomainObjectWithId
{
    public RepositoryDomainObjectsDictionary(IEnumerable<T> items) : base(items, arg => arg.Id)
    {

    }

    public RepositoryDomainObjectsDictionary() : this(Enumerable.Empty<T>())
    {

    }
}
