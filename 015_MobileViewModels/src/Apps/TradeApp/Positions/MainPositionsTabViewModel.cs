/*
 * Configures the shared positions-tab base for the unfiltered main tab. Every position and every
 * aggregated position is shown, because both filters handed to the base match all items. New
 * orders started here get their parameters from a factory that names no symbol. All other
 * dependencies come from the container and pass to the base unchanged, and the class adds no
 * members of its own.
 */
using Core.Container;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Aggregation;
using Mobile.ViewModels.Apps.TradeApp.History;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.Positions.Aggregated;
using Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;
using Mobile.ViewModels.Apps.TradeApp.Positions.ParametersFactory;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Persistence;

namespace Mobile.ViewModels.Apps.TradeApp.Positions;

/// <summary>
/// Registered per dependency under both the interface and the concrete type. Each resolution by
/// either type therefore yields a new instance rather than a shared one.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(IMainPositionsTabViewModel), typeof(MainPositionsTabViewModel))]
public class MainPositionsTabViewModel : PositionsTabViewModelBase, IMainPositionsTabViewModel
{
    /// <summary>
    /// The argument order must match the base constructor: the two match-all filters and the
    /// order-parameters factory come first, then the repositories and factories in the base's own
    /// order.
    /// </summary>
    public MainPositionsTabViewModel(
        IPositionRepository positionRepository,
        IAggregatedPositionRepository aggregatedPositionRepository,
        Func<IPosition, IPositionViewModel> positionsViewModelFactory,
        Func<IAggregatedPosition, IAggregatedPositionViewModel> aggregatedPositionsViewModelFactory,
        Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
        IViewModelCollectionFactory viewModelCollectionFactory,
        IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
        IMobileAggregatedPositionModeService mobileAggregatedPositionModeService,
        Func<IMainPositionsTabViewModelToolbarItemsProvider> positionsTabViewModelToolbarItemsProviderFactory,
        ICreateOrderActionButtonViewModelFactory createOrderActionButtonViewModelFactory,
        IExpandableCollectionAdapterFactory expandableCollectionAdapterFactory,
        Func<IRepositoryItemsFilter<IPosition>, INavigateToExtendedCloseFilteredPositionsCommand>
            navigateToClosePositionsCommandFactory)
        :
            base(
                new AllItemsMatchFilter<IPosition>(),
                new AllItemsMatchFilter<IAggregatedPosition>(),
                new NotSpecifiedSymbolMarketOrderParametersFactory(),
                positionRepository, aggregatedPositionRepository,
                positionsViewModelFactory, aggregatedPositionsViewModelFactory, loadingStatusViewModelFactory,
                viewModelCollectionFactory, filteredRepositoryItemsCollectionFactory,
                mobileAggregatedPositionModeService, positionsTabViewModelToolbarItemsProviderFactory,
                createOrderActionButtonViewModelFactory,
                expandableCollectionAdapterFactory, navigateToClosePositionsCommandFactory)
    {
    }
}
