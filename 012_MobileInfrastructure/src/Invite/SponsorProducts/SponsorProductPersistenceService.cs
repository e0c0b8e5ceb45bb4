/*
 * Keeps the selected sponsor product (type, id and uuid) in the current user's memento and
 * rebuilds that product on demand. SetSelectedProduct writes the selection.
 * CreateSelectedSponsorProductAsync reads it back, loads the strategy, shared chart or algo info,
 * and wraps it with the matching factory. If the stored product cannot be loaded, or a strategy is
 * not approved, the memento is reset to the platform product. UserChanged is raised from the base
 * class's hook for a change of the current user's memento.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Algo;
using Mobile.Domain.Chart.SharedCharts;
using Mobile.Domain.Connection;
using Mobile.Domain.Invite.SponsorProducts;
using Mobile.Domain.Persistence;
using Mobile.Domain.Persistence.Initialization;
using Mobile.Infrastructure.Algo;
using Mobile.Infrastructure.Chart.SharedCharts;
using Mobile.Infrastructure.Repositories.Copy.StrategyProviders;

namespace Mobile.Infrastructure.Invite.SponsorProducts;

[Export(InstanceKind.Singleton, typeof(ISponsorProductPersistenceService))]
public class SponsorProductPersistenceService : PerCtidPersistenceServiceBase<SponsorProductMemento>, ISponsorProductPersistenceService
{
	private readonly IAlgoInfosLoader _algoInfosLoader;
	private readonly IFilteredStrategyProviderLoader _filteredStrategyProviderLoader;
	private readonly ISharedChartLoader _sharedChartLoader;
	private readonly Func<AlgoInfo, ISponsorProductAlgoInfo> _sponsorProductAlgoInfoFactory;
	private readonly Func<ISponsorProductPlatform> _sponsorProductPlatformFactory;
	private readonly Func<ISharedChart, ISponsorProductSharedChart> _sponsorProductSharedChartFactory;
	private readonly Func<Domain.Copy.StrategyProviders.IStrategyProvider, ISponsorProductStrategy> _sponsorProductStrategyFactory;

	public SponsorProductPersistenceService(SponsorProductPerCtidMemento sponsorProductPerCtidMemento,
		ICIdMainConnectionStatusProvider cIdLoggedInUserService, IMementoFactory mementoFactory,
		Func<ISponsorProductPlatform> sponsorProductPlatformFactory,
		Func<Domain.Copy.StrategyProviders.IStrategyProvider, ISponsorProductStrategy> sponsorProductStrategyFactory,
		Func<ISharedChart, ISponsorProductSharedChart> sponsorProductSharedChartFactory,
		IFilteredStrategyProviderLoader filteredStrategyProviderLoader,
		ISharedChartLoader sharedChartLoader,
		IAlgoInfosLoader algoInfosLoader,
		Func<AlgoInfo, ISponsorProductAlgoInfo> sponsorProductAlgoInfoFactory)
		: base(sponsorProductPerCtidMemento, cIdLoggedInUserService, mementoFactory)
	{
		_sponsorProductPlatformFactory = sponsorProductPlatformFactory;
		_sponsorProductStrategyFactory = sponsorProductStrategyFactory;
		_sponsorProductSharedChartFactory = sponsorProductSharedChartFactory;
		_filteredStrategyProviderLoader = filteredStrategyProviderLoader;
		_sharedChartLoader = sharedChartLoader;
		_algoInfosLoader = algoInfosLoader;
		_sponsorProductAlgoInfoFactory = sponsorProductAlgoInfoFactory;
	}

	public SponsorProductType SelectedProductType => MementoForCurrentUser.SelectedProductType;
	public long SelectedProductId => MementoForCurrentUser.SelectedProductId;
	public string SelectedProductUuid => MementoForCurrentUser.SelectedProductUuid;
	public event Action? UserChanged;
	public event Action<ISponsorProduct>? SelectedItemChanged;

	/// <summary>
	/// All three identifiers are stored because the product types are looked up by different keys:
	/// strategies and algo infos by Id, shared charts by Uuid.
	/// </summary>
	public void SetSelectedProduct(ISponsorProduct product)
	{
		MementoForCurrentUser.SelectedProductType = product.ProductType;
		MementoForCurrentUser.SelectedProductId = product.Id;
		MementoForCurrentUser.SelectedProductUuid = product.Uuid;

		// The event is raised after the memento is updated, so handlers that read the Selected
		// properties see the new values.
		SelectedItemChanged.Raise(product);
	}

	public async Task<ISponsorProduct> CreateSelectedSponsorProductAsync(IPublicCancellationToken publicCancellationToken)
	{
		switch (SelectedProductType)
		{
			case SponsorProductType.Strategy:
			{
				// Only a successful load whose value is an approved strategy is returned; a failed
				// load, a null value or any other status falls through to the platform fallback.
				var strategyResult = await _filteredStrategyProviderLoader.LoadAsync(SelectedProductId, publicCancellationToken.SystemThreadingToken);

				if (strategyResult is {IsSuccess: true})
				{
					if (strategyResult.Value is {Status: Domain.Copy.StrategyProviders.StrategyProviderStatus.Approved})
					{
						return _sponsorProductStrategyFactory(strategyResult.Value.NotNull());
					}
				}

				// The reset is written to the memento, so the next call takes the Platform case
				// directly and does no further load.
				MementoForCurrentUser.SelectedProductType = SponsorProductType.Platform;
				MementoForCurrentUser.SelectedProductId = 0;

				return _sponsorProductPlatformFactory();
			}
			case SponsorProductType.SharedChart:
			{
				// The sponsor's whole shared chart list is loaded and the first chart whose Uuid
				// equals the stored one is used; a failed load or a missing Uuid gives the
				// platform product.
				var sharedChartResult = await _sharedChartLoader.LoadForSponsorAsync(publicCancellationToken);

				if (sharedChartResult.IsSuccess)
				{
					var sharedChart = sharedChartResult.Value.FirstOrDefault(v => v.Uuid == SelectedProductUuid);

					if (sharedChart is not null)
					{
						return _sponsorProductSharedChartFactory(sharedChart);
					}
				}

				MementoForCurrentUser.SelectedProductType = SponsorProductType.Platform;
				MementoForCurrentUser.SelectedProductId = 0;

				return _sponsorProductPlatformFactory();
			}
			case SponsorProductType.AlgoInfo:
			{
				// Any successful load is returned here; unlike the strategy path, there is no
				// status check.
				var algoInfoResult = await _algoInfosLoader.LoadByIdForSponsorAsync(SelectedProductId, publicCancellationToken);

				if (algoInfoResult.IsSuccess)
				{
					return _sponsorProductAlgoInfoFactory(algoInfoResult.Value.NotNull());
				}

				MementoForCurrentUser.SelectedProductType = SponsorProductType.Platform;
				MementoForCurrentUser.SelectedProductId = 0;

				return _sponsorProductPlatformFactory();
			}
			case SponsorProductType.Platform:
			{
				return _sponsorProductPlatformFactory();
			}
			// Reached only for a stored type value outside the four handled cases.
			default:
			{
				throw new InvalidOperationException("Unknown sponsor product type");
			}
		}
	}

	/// <summary>
	/// Base class hook; it passes the change on as UserChanged so that listeners read the selection
	/// again.
	/// </summary>
	protected override void OnMementoForCurrentUserChanged()
	{
		UserChanged.Raise();
	}
}
