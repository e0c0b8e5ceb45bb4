/*
 * Builds the list of sponsor products a user can pick: the platform entry first, then the
 * strategies, shared charts and algo infos loaded for the sponsor in parallel. Loading runs
 * through a singular async operation that is started in the constructor and started again on each
 * algo-has-changes event from the server. Each reload disposes and clears the previous items
 * before adding new ones. Dispose unregisters the callback, disposes the operation and disposes
 * the items.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Social;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Algo;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Async;
using Mobile.Domain.Chart.SharedCharts;
using Mobile.Domain.Connection;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Invite.SponsorProducts;
using Mobile.Domain.Repositories.Collections;
using Mobile.Infrastructure.Algo;
using Mobile.Infrastructure.Chart.SharedCharts;
using Mobile.Infrastructure.Repositories.Copy.StrategyProviders;

namespace Mobile.Infrastructure.Invite.SponsorProducts;

[Export(InstanceKind.Instance, typeof(ISponsorProductsRepository))]
public class SponsorProductsRepository : ISponsorProductsRepository
{
	private readonly IAlgoInfosLoader _algoInfosLoader;
	private readonly ISingularAsyncOperation _asyncOperation;
	private readonly IBuildConfiguration _buildConfiguration;
	private readonly ICIdCommunicator _cIdCommunicator;
	private readonly IFilteredStrategyProviderLoader _filteredStrategyProviderLoader;
	private readonly IRepositoryItemsCollection<ISponsorProduct> _products;
	private readonly ISharedChartLoader _sharedChartLoader;
	private readonly Func<AlgoInfo, ISponsorProductAlgoInfo> _sponsorProductAlgoInfoFactory;
	private readonly Func<ISponsorProductPlatform> _sponsorProductPlatformFactory;
	private readonly Func<ISharedChart, ISponsorProductSharedChart> _sponsorProductSharedChartFactory;
	private readonly Func<Domain.Copy.StrategyProviders.IStrategyProvider, ISponsorProductStrategy> _sponsorProductStrategyFactory;

	public SponsorProductsRepository(Func<ISponsorProductPlatform> sponsorProductPlatformFactory,
		IFilteredStrategyProviderLoader filteredStrategyProviderLoader,
		Func<Domain.Copy.StrategyProviders.IStrategyProvider, ISponsorProductStrategy> sponsorProductStrategyFactory,
		ISharedChartLoader sharedChartLoader,
		Func<ISharedChart, ISponsorProductSharedChart> sponsorProductSharedChartFactory,
		ISingularAsyncOperationFactory singularAsyncOperationFactory,
		IAlgoInfosLoader algoInfosLoader,
		Func<AlgoInfo, ISponsorProductAlgoInfo> sponsorProductAlgoInfoFactory,
		ICIdCommunicator cIdCommunicator,
		IBuildConfiguration buildConfiguration)
	{
		_sponsorProductPlatformFactory = sponsorProductPlatformFactory;
		_filteredStrategyProviderLoader = filteredStrategyProviderLoader;
		_sponsorProductStrategyFactory = sponsorProductStrategyFactory;
		_sharedChartLoader = sharedChartLoader;
		_sponsorProductSharedChartFactory = sponsorProductSharedChartFactory;
		_algoInfosLoader = algoInfosLoader;
		_sponsorProductAlgoInfoFactory = sponsorProductAlgoInfoFactory;
		_cIdCommunicator = cIdCommunicator;
		_buildConfiguration = buildConfiguration;

		// The repository owns the product wrappers and disposes them on each reload and in
		// Dispose.
		_products = new RepositoryItemsCollection<ISponsorProduct>();

		_cIdCommunicator.RegisterCallback<ProtoSLAlgoHasChangesEvent>(OnAlgoHasChanges);

		_asyncOperation = singularAsyncOperationFactory.Create(nameof(SponsorProductsRepository), LoadItems);

		// Loading begins at construction, so Products can be empty or only partly filled until the
		// load completes.
		_asyncOperation.Start();
	}

	public IRepositoryItems<ISponsorProduct> Products => _products;
	public event Action? AvailableItemsChanged;

	private void OnAlgoHasChanges(ProtoSLAlgoHasChangesEvent arg1, string arg2)
	{
		// Both arguments are unused; any algo change notifies listeners and reloads the whole
		// list, not just the algo infos.
		AvailableItemsChanged.Raise();

		_asyncOperation.Start();
	}

	private async Task LoadItems(IPublicCancellationToken publicCancellationToken)
	{
		// Old wrappers are disposed before being cleared, because this collection is the only
		// place the class holds them.
		_products.DisposeAll();
		_products.Clear();

		// The platform entry is added first and is always present, even when every load below
		// fails.
		_products.Add(_sponsorProductPlatformFactory());

		// The three loads run without waiting for each other and add to the same collection as
		// they finish. The order of strategies, charts and algo infos therefore depends on which
		// load completes first.
		var strategiesTask = LoadStrategies(publicCancellationToken);
		var sharedCharts = LoadSharedCharts(publicCancellationToken);
		var algoInfosTask = LoadInfos(publicCancellationToken);

		await Task.WhenAll(strategiesTask, sharedCharts, algoInfosTask);
	}

	private async Task LoadStrategies(IPublicCancellationToken publicCancellationToken)
	{
		// A failed result adds nothing, and no status filter is applied to the returned
		// strategies.
		var strategiesResult = await _filteredStrategyProviderLoader.LoadForSponsorAsync(publicCancellationToken.SystemThreadingToken);

		if (strategiesResult.IsSuccess)
		{
			foreach (var item in strategiesResult.Value)
			{
				_products.Add(_sponsorProductStrategyFactory(item));
			}
		}
	}

	private async Task LoadSharedCharts(IPublicCancellationToken publicCancellationToken)
	{
		var charts = await _sharedChartLoader.LoadForSponsorAsync(publicCancellationToken);

		if (charts.IsSuccess)
		{
			foreach (var item in charts.Value)
			{
				_products.Add(_sponsorProductSharedChartFactory(item));
			}
		}
	}

	private async Task LoadInfos(IPublicCancellationToken cancellationToken)
	{
		var infosResult = await _algoInfosLoader.LoadListByNicknameForSponsorAsync(cancellationToken);

		if (infosResult.IsSuccess)
		{
			foreach (var item in infosResult.Value)
			{
				// WebView algo infos are skipped unless the build configuration enables web-view
				// plugins.
				if (item.Type == AlgoType.WebView && !_buildConfiguration.ShowWebviewPlugins)
				{
					continue;
				}

				_products.Add(_sponsorProductAlgoInfoFactory(item));
			}
		}
	}

	public void Dispose()
	{
		// The callback is unregistered first so that an incoming event cannot restart the
		// operation during teardown.
		_cIdCommunicator.UnregisterCallback<ProtoSLAlgoHasChangesEvent>(OnAlgoHasChanges);

		_asyncOperation.Dispose();

		_products.DisposeAll();
	}
}
