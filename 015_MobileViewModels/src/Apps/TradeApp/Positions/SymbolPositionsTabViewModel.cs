/*
 * Shows the positions list of one symbol by passing the base class two filters over the same
 * symbol context. SymbolPositionsFilter takes the context itself. The aggregated filter is a relay
 * predicate that compares symbol names with the context's current value at each evaluation, and
 * this class refreshes FilteredAggregatedPositions whenever the context changes. The market order
 * parameters factory is built from the same context. Dispose removes the handler before the base
 * dispose.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Aggregation;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ParametersFactory;
using Mobile.ViewModels.Apps.TradeApp.Positions.Aggregated;
using Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Persistence;

namespace Mobile.ViewModels.Apps.TradeApp.Positions;

/// <summary>
/// Positions tab of one symbol: the positions list filtered to the symbol of the context. Both
/// filters follow the context, so a symbol change refilters the lists. New market orders start on
/// the context's symbol.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(SymbolPositionsTabViewModel))]
public class SymbolPositionsTabViewModel : PositionsTabViewModelBase
{
    /// <summary>
    /// Kept so Dispose can remove the handler.
    /// </summary>
    private readonly ISymbolContext _symbolContext;

    /// <summary>
    /// An aggregated position is kept when its symbol Name equals the context's Name. The string
    /// comparison is ordinal and case-sensitive, so "EURUSD" and "eurusd" differ.
    /// </summary>
    public SymbolPositionsTabViewModel(
        ISymbolContext symbolContext,
        IPositionRepository positionRepository,
        IAggregatedPositionRepository aggregatedPositionRepository,
        Func<IPosition, IPositionViewModel> positionsViewModelFactory,
        Func<IAggregatedPosition, IAggregatedPositionViewModel> aggregatedPositionsViewModelFactory,
        Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
        IViewModelCollectionFactory viewModelCollectionFactory,
        IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
        IMobileAggregatedPositionModeService mobileAggregatedPositionModeService,
        Func<IPositionsTabViewModelToolbarItemsProvider> positionsTabViewModelToolbarItemsProviderFactory,
        ICreateOrderActionButtonViewModelFactory createOrderActionButtonViewModelFactory,
        IExpandableCollectionAdapterFactory expandableCollectionAdapterFactory,
        Func<ISymbolContext, ICreateMarketOrderParametersFromSymbolContextFactory> createOrderParametersFactoryFactory,
        Func<IRepositoryItemsFilter<IPosition>, INavigateToCloseFilteredPositionsCommand>
            navigateToClosePositionsCommandFactory)
        :
            base(
                new SymbolPositionsFilter(symbolContext),
                new RepositoryItemsRelayFilter<IAggregatedPosition>(position => position.Symbol.Name == symbolContext.Value.Name),
                createOrderParametersFactoryFactory(symbolContext),
                positionRepository, aggregatedPositionRepository,
                positionsViewModelFactory, aggregatedPositionsViewModelFactory, loadingStatusViewModelFactory,
                viewModelCollectionFactory, filteredRepositoryItemsCollectionFactory,
                mobileAggregatedPositionModeService, positionsTabViewModelToolbarItemsProviderFactory,
                createOrderActionButtonViewModelFactory,
                expandableCollectionAdapterFactory, navigateToClosePositionsCommandFactory)
    {
        _symbolContext = symbolContext;
        // The plain positions filter follows the context itself; the aggregated list is
        // refiltered here.
        _symbolContext.ValueChanged += OnSymbolContextValueChanged;
    }

    private void OnSymbolContextValueChanged()
    {
        // Runs on every ValueChanged, even when the new symbol has the same name, and re-applies
        // the name predicate to the aggregated list.
        FilteredAggregatedPositions.Refresh();
    }

    public override void Dispose()
    {
        // Removed first, so no refresh runs while the base is disposing.
        _symbolContext.ValueChanged -= OnSymbolContextValueChanged;
        base.Dispose();
    }
}
