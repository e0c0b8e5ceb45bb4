/*
 * Declares a cache with non-null keys, a setup step taking a minute count, and lookups that return
 * a TryResult.
 */
using Mobile.Domain.TryResult;

namespace Mobile.Infrastructure.Api.Services;

public interface ICache<TKey, TValue>
    where TKey : notnull
{
    void Initialize(int minutes);
    void Put(TKey key, TValue value);
    TryResult<TValue> TryGet(TKey key);
}
