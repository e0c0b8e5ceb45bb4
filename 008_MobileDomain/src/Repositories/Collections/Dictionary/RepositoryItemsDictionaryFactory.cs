/*
 * A singleton factory for key-indexed repository dictionaries. No thread kind is passed, so each
 * one is owned by ThreadKind.Main. Starting items that produce the same key throw
 * ArgumentException.
 */
using Core.Container;
using Core.Tools.Threading;

namespace Mobile.Domain.Repositories.Collections.Dictionary;

[Export(InstanceKind.Singleton, As = typeof(IRepositoryItemsDictionaryFactory))]
public class RepositoryItemsDictionaryFactory : IRepositoryItemsDictionaryFactory
{
    public IRepositoryItemsDictionary<TKey, TItem> Create<TKey, TItem>(IEnumerable<TItem> items, Func<TItem, TKey> keyGetter) where TKey : notnull
    {
        return new RepositoryItemsDictionary<TKey, TItem>(items, keyGetter);
    }

    public IRepositoryItemsDictionary<TKey, TItem> Create<TKey, TItem>(Func<TItem, TKey> keyGetter) where TKey : notnull
    {
        return new RepositoryItemsDictionary<TKey, TItem>(keyGetter);
    }
}
