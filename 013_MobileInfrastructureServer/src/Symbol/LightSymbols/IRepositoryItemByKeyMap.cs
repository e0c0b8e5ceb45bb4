/*
 * A disposable lookup from keys to repository items, with a try-get whose out item may be default
 * when it returns false, and a key check.
 */
using System.Diagnostics.CodeAnalysis;

namespace Mobile.Infrastructure.Server.Symbol.LightSymbols
{
    public interface IRepositoryItemByKeyMap<TItem, TKey> : IDisposable
    {
        bool TryGetItemByKey(TKey key, [MaybeNullWhen(false)] out TItem foundItem);
        bool ContainsKey(TKey key);
    }
}
