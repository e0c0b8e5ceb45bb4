/*
 * Keeps an in-memory dictionary cache, one per key and value type pair, that empties whenever the
 * app is deactivated or a full memory cleanup is requested. The constructor subscribes ClearCache
 * to both events, and Dispose removes both handlers. Add and clearing assert the UI thread, but
 * TryGetValue does not.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Droid.Infrastructure.Application;

namespace Mobile.Droid.Infrastructure.Services
{
	[Export(InstanceKind.Singleton,
		typeof(ICacheUIThreadService<,>))]
	public class CacheUIThreadService<TKey, TValue> : ICacheUIThreadService<TKey, TValue>, IDisposable
	{
		private readonly IForegroundUIThreadApplicationState _foregroundUIThreadApplicationState;
		private readonly IDroidMemoryUIThreadEventsSource _memoryUIThreadEventsSource;

		private readonly Dictionary<TKey, TValue> _cache = new Dictionary<TKey, TValue>();

		public CacheUIThreadService(IForegroundUIThreadApplicationState foregroundUIThreadApplicationState,
			IDroidMemoryUIThreadEventsSource memoryUIThreadEventsSource)
		{
			_foregroundUIThreadApplicationState = foregroundUIThreadApplicationState;
			_memoryUIThreadEventsSource = memoryUIThreadEventsSource;

			_foregroundUIThreadApplicationState.Deactivated += ClearCache;
			_memoryUIThreadEventsSource.FullMemoryCleanupRequired += ClearCache;
		}

		public void Add(TKey key, TValue value)
		{
			ThreadAssert.IsUI();
			// Dictionary.Add throws ArgumentException on a duplicate key, so an entry cannot be
			// replaced until the cache is next cleared.
			_cache.Add(key, value);
		}

		public bool TryGetValue(TKey key, [NotNullWhen(true)] out TValue? value)
		{
			return _cache.TryGetValue(key, out value);
		}

		private void ClearCache()
		{
			ThreadAssert.IsUI();
			_cache.Clear();
		}

		public void Dispose()
		{
			_foregroundUIThreadApplicationState.Deactivated -= ClearCache;
			_memoryUIThreadEventsSource.FullMemoryCleanupRequired -= ClearCache;
		}
	}
}
