/*
 * Keeps key/value pairs in memory with a single lifetime in minutes, which is set once through
 * Initialize; Put and TryGet throw until then. Every Put stamps the entry with the local time from
 * the time service. A lookup treats an entry as expired once that many minutes have passed and
 * removes it at that moment, so stale entries stay stored until they are next read or overwritten.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Core.Container;
using Mobile.Domain.Time;
using Mobile.Domain.TryResult;
using Mobile.Infrastructure.Api.Services;

namespace Mobile.Infrastructure.Services
{
    [Export(typeof(ICache<,>), InstanceKind.AlwaysNew)]
    public class Cache<TKey, TValue> : ICache<TKey, TValue>
    {
        private readonly Dictionary<TKey, CacheItem<TValue>> _data = new Dictionary<TKey, CacheItem<TValue>>();
        private readonly ILocalTimeService _localTimeService;
        private int? _cacheLifetimeMinutes;

        public Cache(ILocalTimeService localTimeService)
        {
            _localTimeService = localTimeService;
        }

        /// <summary>
        /// A second call throws, so the lifetime cannot change once entries have been stored
        /// against it.
        /// </summary>
        public void Initialize(int minutes)
        {
            if (_cacheLifetimeMinutes.HasValue)
            {
                throw new InvalidOperationException("Already initialized.");
            }

            _cacheLifetimeMinutes = minutes;
        }

        public void Put(TKey key, TValue value)
        {
            CheckIsInitialized();

            // Overwrites any existing entry for the key and restarts its lifetime.
            _data[key] = new CacheItem<TValue>
            {
                Value = value,
                Updated = _localTimeService.LocalNow
            };
        }

        public TryResult<TValue> TryGet(TKey key)
        {
            CheckIsInitialized();

            if (!Exists(key))
            {
                return TryResult.Fail<TValue>();
            }

            return TryResult.From(_data[key].Value);
        }

        private void CheckIsInitialized()
        {
            if (!_cacheLifetimeMinutes.HasValue)
            {
                throw new InvalidOperationException("Not initialized.");
            }
        }

        private bool Exists(TKey key)
        {
            if (!_data.ContainsKey(key))
            {
                return false;
            }

            var cacheItem = _data[key];

            if (!IsExpired(cacheItem.Updated))
            {
                return true;
            }

            _data.Remove(key);

            return false;
        }

        /// <summary>
        /// Expiry is inclusive: with a lifetime of 5 and an entry stamped at 10:00, a read at 10:05
        /// sees 5 minutes elapsed, 5 &gt;= 5 holds, and the entry counts as expired.
        /// </summary>
        private bool IsExpired(DateTime cacheItemUpdatedDateTime)
        {
            var minutesAfterCacheItemUpdated = (_localTimeService.LocalNow - cacheItemUpdatedDateTime).TotalMinutes;

            var cacheLifetimeMinutesOrNull = (double?)_cacheLifetimeMinutes;

            return minutesAfterCacheItemUpdated >= cacheLifetimeMinutesOrNull;
        }

        private class CacheItem<T>
        {
            public DateTime Updated;
            public T Value;
        }
    }
}
