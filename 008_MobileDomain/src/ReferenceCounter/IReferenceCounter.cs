/*
 * Keyed values handed out as disposable IRW wrappers through GetOrCreate, with a lookup for values
 * that already exist.
 */
using System.Collections.Generic;

namespace Mobile.Domain.ReferenceCounter
{
    public interface IReferenceCounter<TKey, out TValue>
    {
        IEnumerable<TValue> Values { get; }

        IReadOnlyCollection<TKey> Keys { get; }

        IRW<TValue> GetOrCreate(TKey key);

        TValue TryGetExistingValue(TKey key);
    }
}
