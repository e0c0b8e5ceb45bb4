/*
 * Creates observable dictionaries, empty or prefilled, whose keys come from a caller-supplied
 * selector applied to each item.
 */
using System;
using System.Collections.Generic;

namespace Mobile.Domain.Repositories.Collections.Dictionary
{
    public interface IRepositoryItemsDictionaryFactory
    {
        IRepositoryItemsDictionary<TKey, TItem> Create<TKey, TItem>(IEnumerable<TItem> items, Func<TItem, TKey> keyGetter);
        IRepositoryItemsDictionary<TKey, TItem> Create<TKey, TItem>(Func<TItem, TKey> keyGetter);
    }
}
