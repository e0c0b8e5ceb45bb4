/*
 * Keyed, observable item collection that adds an indexer, key enumeration, lookups and removal by
 * key to the list-style collection contract.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Mobile.Domain.Repositories.Collections.Dictionary
{
    public interface IRepositoryItemsDictionary<TKey, TItem> : IRepositoryItemsCollection<TItem>
    {
        TItem this[TKey index] { get; }
        IEnumerable<TKey> Keys { get; }

        /// <summary>
        /// When this returns false, the MaybeNullWhen attribute tells nullable analysis that item
        /// may hold default.
        /// </summary>
        bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TItem item);
        bool ContainsKey(TKey key);

        void RemoveByKey(TKey key);

        /// <summary>
        /// The result is marked maybe-null, so check it even when TItem is a non-nullable type.
        /// </summary>
        [return: MaybeNull]
        TItem GetItemOrDefault(TKey key, TItem defaultItem = default);
    }
}
