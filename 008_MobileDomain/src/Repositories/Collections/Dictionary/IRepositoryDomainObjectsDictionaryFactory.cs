/*
 * Creates dictionaries of domain objects that carry their own id, either empty or seeded, in plain
 * or sorted form. The id constraint means no key selector is passed, unlike the general items
 * dictionary factory.
 */
using System.Collections.Generic;
using Mobile.Domain.Instrumentation;

namespace Mobile.Domain.Repositories.Collections.Dictionary
{
    public interface IRepositoryDomainObjectsDictionaryFactory
    {
        IRepositoryDomainObjectsDictionary<T> Create<T>(IEnumerable<T> items) where T : IDomainObjectWithId;
        IRepositoryDomainObjectsDictionary<T> Create<T>() where T : IDomainObjectWithId;

        IRepositoryDomainObjectsDictionary<T> CreateSorted<T>(IEnumerable<T> items)
            where T : IDomainObjectWithId;

        IRepositoryDomainObjectsDictionary<T> CreateSorted<T>() where T : IDomainObjectWithId;
    }
}
