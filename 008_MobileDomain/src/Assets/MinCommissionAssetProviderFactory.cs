/*
 * Creates a MinCommissionAssetProvider per symbol context, all sharing the one injected asset
 * repository; callers own each result and dispose it to release its repository subscriptions.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation;
using Mobile.Domain.Context;
using Mobile.Domain.Repositories.Assets;

namespace Mobile.Domain.Assets
{
	[Export(typeof(IMinCommissionAssetProviderFactory))]
	public class MinCommissionAssetProviderFactory : IMinCommissionAssetProviderFactory
	{
		private readonly IAssetRepository _assetRepository;

		public MinCommissionAssetProviderFactory(IAssetRepository assetRepository)
		{
			_assetRepository = assetRepository;
		}

		public IMinCommissionAssetProvider Create(ISymbolContext symbolContext)
		{
			Core.Tools.Application.Instrumentation.TestTools.Assert(symbolContext != null, "symbolContext is null");
			// The provider constructor reads symbolContext.Value at once.
			return new MinCommissionAssetProvider(symbolContext, _assetRepository);
		}
	}
}
