/*
 * Fetches the USD asset from the asset repository by the fixed name "USD" each time the repository
 * becomes ready, and follows the repository's readiness: it goes ready when a lookup succeeds and
 * not ready when the repository does.
 */
using System.Threading;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Assets;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Assets
{
	[Export(typeof(IUsdAssetProvider))]
	public class UsdAssetProvider : ReadyStatusProviderBase, IUsdAssetProvider
	{
		private readonly IAssetRepository _assetRepository;
		private IAsset _usdAsset;

		public UsdAssetProvider(IAssetRepository assetRepository)
		{
			_assetRepository = assetRepository;
			_assetRepository.Ready += TryToRequestUsdAsset;
			_assetRepository.NotReady += OnAssetRepositoryNotReady;
			TryToRequestUsdAsset();
		}

		public IAsset UsdAsset
		{
			get
			{
				// Throws while not ready; once ready, returns the asset from the latest successful
				// lookup.
				if (!IsReady)
				{
					throw new System.InvalidOperationException("Cannot access UsdAsset when not ready");
				}

				return _usdAsset;
			}
			private set
			{
				_usdAsset = value;
				IsReady = true;
			}
		}

		private void OnAssetRepositoryNotReady()
		{
			IsReady = false;
		}

		private void TryToRequestUsdAsset()
		{
			if (!_assetRepository.IsReady)
			{
				return;
			}
			// Lookups use CancellationToken.None; Dispose only removes the two event handlers.
			_assetRepository.GetAssetByNameAsync("USD", CancellationToken.None).OnSuccess(r => UsdAsset = r.Asset.NotNull());
		}

		public void Dispose()
		{
			_assetRepository.Ready -= TryToRequestUsdAsset;
			_assetRepository.NotReady -= OnAssetRepositoryNotReady;
		}
	}
}
