/*
 * Supplies the asset in which a symbol's minimum commission is charged and reports readiness for
 * it. For the QuoteAsset commission type the symbol's quote asset is used and the provider is
 * ready at once. Otherwise the asset is looked up by name in the asset repository whenever the
 * repository becomes ready, and readiness drops when the repository does. Dispose unsubscribes and
 * cancels the lookup token.
 */
using System.Threading;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Assets;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Assets
{
	public class MinCommissionAssetProvider : ReadyStatusProviderBase, IMinCommissionAssetProvider
	{
		private readonly IAssetRepository _assetRepository;
		private readonly CancellationToken _cancellationToken;
		private readonly CancellationTokenSource _cancellationTokenSource;
		private readonly ISymbolContext _symbolContext;
		private IAsset _asset;

		public MinCommissionAssetProvider(ISymbolContext symbolContext, IAssetRepository assetRepository)
		{
			_symbolContext = symbolContext;
			_assetRepository = assetRepository;
			_cancellationTokenSource = new CancellationTokenSource();
			_cancellationToken = _cancellationTokenSource.Token;

			if (_symbolContext.Value.MinCommissionType == MinCommissionType.QuoteAsset)
			{
				Asset = _symbolContext.Value.QuoteAsset;
			}
			else
			{
				_assetRepository.Ready += TryRequestAssetFromRepository;
				_assetRepository.NotReady += SetNotReady;
				TryRequestAssetFromRepository();
			}
		}

		public IAsset Asset
		{
			get
			{
				// Reading before the first lookup succeeds, or after the repository went not
				// ready, throws instead of returning the held asset.
				if (!IsReady)
				{
					throw new System.InvalidOperationException("Cannot access Asset when not ready");
				}

				return _asset.NotNull();
			}
			private set
			{
				_asset = value;
				IsReady = true;
			}
		}

		private void SetNotReady()
		{
			IsReady = false;
		}

		private void TryRequestAssetFromRepository()
		{
			if (!_assetRepository.IsReady)
			{
				return;
			}

			// Success sets the asset and marks the provider ready; each later Ready event issues a
			// new lookup.
			_assetRepository.GetAssetByNameAsync(_symbolContext.Value.MinCommissionAssetName, _cancellationToken)
				.OnSuccess(r => Asset = r.Asset.NotNull());
		}

		public void Dispose()
		{
			_assetRepository.Ready -= TryRequestAssetFromRepository;
			_assetRepository.NotReady -= SetNotReady;
			_cancellationTokenSource.CancelAndDispose();
		}
	}
}
