/*
 * Hands out one AssetClassSettings per asset class, building it on first request with the shared
 * memento and account info repository and caching it in a dictionary. The cache is emptied
 * whenever the asset class repository's readiness changes, so later requests get fresh settings
 * objects. Dispose unsubscribes from that event.
 */
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.ViewModels.Services.AssetClass
{
	///<inheritdoc cref="IAssetClassSettingsService"/>
	[Export(ImplementingType = typeof(IAssetClassSettingsService))]
	public class AssetClassSettingsService : IAssetClassSettingsService
	{
		private readonly IAssetClassRepository _assetClassRepository;
		private readonly AssetsSettingsMemento _assetsSettingsMemento;
		private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
		private readonly Dictionary<IAssetClass, AssetClassSettings> _assetClassSettings
			= new Dictionary<IAssetClass, AssetClassSettings>();

		public AssetClassSettingsService(
			AssetsSettingsMemento assetsSettingsMemento,
			IAssetClassRepository assetClassRepository,
			ITradingAccountInfoRepository tradingAccountInfoRepository)
		{
			_assetsSettingsMemento = assetsSettingsMemento;
			_assetClassRepository = assetClassRepository;
			_tradingAccountInfoRepository = tradingAccountInfoRepository;
			_assetClassRepository.IsReadyChanged += OnAssetClassRepositoryIsReadyChanged;
		}

		public IAssetClassSettings GetSettings(IAssetClass assetClass)
		{
			// Only GetSettings asserts the main thread; GetWritableSettings reaches the same cache
			// without that check.
			ThreadAssert.IsMain();
			return GetSettingsInternal(assetClass);
		}

		public IAssetClassSettings GetWritableSettings(IAssetClass assetClass)
		{
			return GetSettingsInternal(assetClass);
		}

		private AssetClassSettings GetSettingsInternal(IAssetClass assetClass)
		{
			return _assetClassSettings
				.GetOrCreateItem(
					assetClass,
					ac => new AssetClassSettings(ac, _assetsSettingsMemento, _tradingAccountInfoRepository));
		}

		private void OnAssetClassRepositoryIsReadyChanged()
		{
			// The old settings objects are dropped without being disposed, and value sources
			// already created from them stay registered on those old objects.
			_assetClassSettings.Clear();
		}

		public void Dispose()
		{
			_assetClassRepository.IsReadyChanged -= OnAssetClassRepositoryIsReadyChanged;
		}
	}
}
