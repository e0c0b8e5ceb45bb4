/*
 * Runs delayed initialization once, the first time the asset loader reports loaded assets, by
 * removing its handler and then calling Initialize. It also subscribes to spot quotes, and that
 * handler removes itself when the first quote arrives. Dispose removes both handlers.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Infrastructure.Server.Symbol;
using Mobile.Infrastructure.Server.Symbol.Quotes;

namespace Mobile.Droid.Infrastructure.Warmup
{
	[Export(InstanceKind.Singleton)]
	public class WarmUpServiceManager : IDisposable
	{
		private readonly IAssetLoader _assetLoader;
		private readonly IDelayedInitializationProvider _delayedInitializationProvider;
		private readonly ISpotQuoteReceiveClient _spotQuoteReceiveClient;

		public WarmUpServiceManager(ISpotQuoteReceiveClient spotQuoteReceiveClient,
			IAssetLoader assetLoader,
			IDelayedInitializationProvider delayedInitializationProvider)
		{
			_spotQuoteReceiveClient = spotQuoteReceiveClient;
			_assetLoader = assetLoader;
			_delayedInitializationProvider = delayedInitializationProvider;

			_assetLoader.Loaded += AssetLoaderOnLoaded;
			_spotQuoteReceiveClient.QuoteReceived += OnQuoteReceived;
		}

		private void AssetLoaderOnLoaded(IEnumerable<IAsset> e)
		{
			// Removed before Initialize, so a later Loaded event, including one raised during
			// initialization, does not initialize again.
			_assetLoader.Loaded -= AssetLoaderOnLoaded;
			_delayedInitializationProvider.Initialize();
		}

		private void OnQuoteReceived(ISpotQuote obj)
		{
			_spotQuoteReceiveClient.QuoteReceived -= OnQuoteReceived;
		}

		public void Dispose()
		{
			// Dispose removes both handlers even if they already removed themselves after firing;
			// removing a delegate that is not in the list leaves the list unchanged.
			_assetLoader.Loaded -= AssetLoaderOnLoaded;
			_spotQuoteReceiveClient.QuoteReceived -= OnQuoteReceived;
		}
	}
}
