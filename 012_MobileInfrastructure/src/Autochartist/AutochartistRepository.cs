/*
 * Serves autochartists per symbol alias from a five-minute in-memory cache and falls back to the
 * loader on a miss. A fresh entry is returned as an already completed promise; otherwise the
 * loader's result is forwarded and, when it holds any items, cached with the local time. Expired
 * entries are removed when they are looked up.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Autochartist;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Time;

namespace Mobile.Infrastructure.Autochartist;

[Export(typeof(IAutochartistRepository))]
public class AutochartistRepository : ReadyStatusWrapper, IAutochartistRepository
{
	/// <summary>
	/// Keyed by symbol alias only, so the broker name plays no part in cache hits.
	/// </summary>
	private readonly Dictionary<string, AutochartistCacheItem> _autochartistsCacheByAsset = new();
	private readonly IAutochartistLoader _autochartistLoader;
	private readonly ILocalTimeService _localTimeService;

	public AutochartistRepository(IAutochartistLoader autochartistLoader, ILocalTimeService localTimeService)
		: base(autochartistLoader)
	{
		_autochartistLoader = autochartistLoader;
		_localTimeService = localTimeService;
	}

	public Promise<LoadingAutochartistResult> GetAsync(string symbolAlias, string brokerName, IPublicCancellationToken cancellationToken)
	{
		this.ThrowInvalidOperationExceptionIfNotReady(nameof(AutochartistRepository));
		var autochartistsFromCache = new List<IAutochartist>();

		if (GetFromCacheIfPossible(symbolAlias, autochartistsFromCache))
		{
			return Promise.WithResult(new LoadingAutochartistResult(true, autochartistsFromCache.ToArray()));
		}

		var result = new Promise<LoadingAutochartistResult>(cancellationToken);

		_autochartistLoader.LoadAsync(symbolAlias, brokerName, cancellationToken).OnCompleted(newsResult =>
		{
			var autochartists = newsResult.Autochartists;

			// Empty results, including failed loads, are not cached, so the next call asks the
			// server again.
			if (autochartists.Any())
			{
				AddToCache(symbolAlias, autochartists);
			}

			result.RaiseCompleted(new LoadingAutochartistResult(newsResult.Succeed, autochartists));
		});

		return result;
	}

	private void AddToCache(string symbolAlias, IEnumerable<IAutochartist> autochartists)
	{
		// Overwrites any previous entry for the alias and restarts its five-minute lifetime.
		_autochartistsCacheByAsset[symbolAlias] = new AutochartistCacheItem(_localTimeService.LocalNow, autochartists.ToArray());
	}

	private bool GetFromCacheIfPossible(string symbolAlias, List<IAutochartist> result)
	{
		if (!ExistsInCache(symbolAlias))
		{
			return false;
		}

		result.AddRange(_autochartistsCacheByAsset[symbolAlias].Autochartists);

		return true;
	}

	private bool ExistsInCache(string symbolAlias)
	{
		if (!_autochartistsCacheByAsset.ContainsKey(symbolAlias))
		{
			return false;
		}

		// An expired entry is dropped here, so the caller reloads and AddToCache stores a new one.
		if (!_autochartistsCacheByAsset[symbolAlias].IsExpired(_localTimeService.LocalNow))
		{
			return true;
		}

		_autochartistsCacheByAsset.Remove(symbolAlias);

		return false;
	}
}
