/*
 * Base for the positions tab: it filters the repository's positions and aggregated positions,
 * turns each into a sorted view-model collection, and exposes them through UI-thread collections
 * for binding. Individual positions sort newest entry time first, aggregated positions by ordinal
 * symbol name, and the aggregated list is further wrapped in an expandable adapter. The count,
 * badge text, empty flag and close-all visibility are recomputed whenever the sorted or filtered
 * position collection changes. The two view-mode flags are recomputed on loading and
 * aggregated-mode changes; at most one is true, and both are false while loading. Dispose detaches
 * handlers and then disposes what the constructor created.
 */
using System;
using System.Linq;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Aggregation;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ParametersFactory;
using Mobile.ViewModels.Apps.TradeApp.Positions.Aggregated;
using Mobile.ViewModels.Apps.TradeApp.Positions.ParametersFactory;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Persistence;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Apps.TradeApp.Positions
{
    public abstract class PositionsTabViewModelBase : TabViewModel, IPositionsTabViewModel
    {
        private readonly ICalculatedField<string> _badgeText;
        private readonly ICalculatedField<bool> _isClosePositionsCommandVisible;
        private readonly ICalculatedField<bool> _isListEmpty;
        private readonly ICalculatedField<bool> _isShowingAggregatedPositions;
        private readonly ICalculatedField<bool> _isShowingPositionsTableView;
        private readonly IMobileAggregatedPositionModeService _mobileAggregatedPositionModeService;
        private readonly IPositionRepository _positionRepository;
        private readonly ICalculatedField<int> _positionsCount;
        private readonly IRepositoryItemsFilter<IPosition> _positionsFilter;
        private readonly ISortedViewModelCollection<IPositionViewModel> _sortedPositionsViewModelCollection;
        private readonly IPositionsTabViewModelToolbarItemsProvider _tabToolbarItemsProvider;
        /// <summary>
        /// Protected so derived tabs can read the filtered collections directly.
        /// </summary>
        protected readonly IFilteredRepositoryItemsCollection<IAggregatedPosition> FilteredAggregatedPositions;
        protected readonly IFilteredRepositoryItemsCollection<IPosition> FilteredPositions;

        protected PositionsTabViewModelBase
        (
            IRepositoryItemsFilter<IPosition> positionsFilter,
            IRepositoryItemsFilter<IAggregatedPosition> aggregatedPositionsFilter,
            ICreateMarketOrderViewModelParametersFactory createOrderViewModelParametersFactory,
            IPositionRepository positionRepository,
            IAggregatedPositionRepository aggregatedPositionRepository,
            Func<IPosition, IPositionViewModel> positionsViewModelFactory,
            Func<IAggregatedPosition, IAggregatedPositionViewModel> aggregatedPositionsViewModelFactory,
            Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
            IViewModelCollectionFactory viewModelCollectionFactory,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
            IMobileAggregatedPositionModeService mobileAggregatedPositionModeService,
            Func<IPositionsTabViewModelToolbarItemsProvider> positionsTabViewModelToolbarItemsProvider,
            ICreateOrderActionButtonViewModelFactory createOrderActionButtonViewModelFactory,
            IExpandableCollectionAdapterFactory expandableCollectionAdapterFactory,
            Func<IRepositoryItemsFilter<IPosition>, IMobileCommand> navigateToClosePositionsCommandFactory
        )
        {
            // The same filter instance feeds the filtered collection and the close-positions
            // command, and is disposed in Dispose.
            _positionsFilter = positionsFilter;
            _positionRepository = positionRepository;
            _mobileAggregatedPositionModeService = mobileAggregatedPositionModeService;

            _mobileAggregatedPositionModeService.Changed += OnMobileAggregatedPositionModeServiceChanged;

            LoadingStatusViewModel = loadingStatusViewModelFactory(positionRepository);

            FilteredPositions = filteredRepositoryItemsCollectionFactory.Create(positionRepository.Positions,
                _positionsFilter);
            FilteredPositions.Changed += FilteredPositionsChanged;

            FilteredAggregatedPositions =
                filteredRepositoryItemsCollectionFactory.Create(aggregatedPositionRepository.Positions,
                    aggregatedPositionsFilter);

            // The arguments are swapped to sort descending: comparing entries at 10:00 and 11:00
            // calls CompareEntryTime(11:00, 10:00), which is positive, so 11:00 comes first;
            // positions with no entry time end up ahead of dated ones.
            var sortDescriptor = new ItemsRelayComparer<IPositionViewModel>((first, second) =>
                CompareEntryTime(second, first));
            _sortedPositionsViewModelCollection = viewModelCollectionFactory.CreateSorted(FilteredPositions,
                positionsViewModelFactory,
                (model, viewModel) => ReferenceEquals(model, viewModel.Position),
                sortDescriptor);
            // Every change to the sorted collection refreshes the count-derived fields through
            // PositionsChanged.
            _sortedPositionsViewModelCollection.Changed += PositionsChanged;
            Positions = _sortedPositionsViewModelCollection.AsUIThreadCollection();

            var aggregatedComparer =
                new ItemsRelayComparer<IAggregatedPositionViewModel>(CompareAggregatedPositions);

            var viewModelCollection = viewModelCollectionFactory
               .CreateSorted(FilteredAggregatedPositions,
                    aggregatedPositionsViewModelFactory,
                    (model, viewModel) => ReferenceEquals(model, viewModel.AggregatedPosition),
                    aggregatedComparer);

            // The sorted aggregated collection is only reached through this adapter; Dispose
            // releases it through AggregatedPositions.
            IExtendedExpandableCollectionAdapter expandableCollectionAdapter =
                expandableCollectionAdapterFactory.Create<object>(viewModelCollection);

            AggregatedPositions = expandableCollectionAdapter.AsUIThreadCollection();

            ClosePositionsCommand = navigateToClosePositionsCommandFactory(_positionsFilter);

            ActionButtonViewModel = createOrderActionButtonViewModelFactory.Create(createOrderViewModelParametersFactory);

            _isClosePositionsCommandVisible =
                this.CreateCalculatedField(nameof(IsClosePositionsCommandVisible),
                    CalculateIsClosePositionsCommandVisible);
            // When the count changes, the badge text is refreshed as well through
            // OnPositionsCountChanged.
            _positionsCount =
                this.CreateCalculatedField(nameof(PositionsCount), () => _sortedPositionsViewModelCollection.Count());
            _positionsCount.Changed += OnPositionsCountChanged;
            _badgeText = this.CreateCalculatedField(nameof(BadgeText), CalculatePositions);
            _isListEmpty = this.CreateCalculatedField(nameof(IsListEmpty),
                () => _sortedPositionsViewModelCollection.Count == 0);
            // Shows the plain table only once loading has finished and aggregated mode is off.
            _isShowingPositionsTableView =
                this.CreateCalculatedField(nameof(IsShowingPositionsTableView),
                    () => !_positionRepository.IsLoading && !_mobileAggregatedPositionModeService.IsAggregatedModeEnabled);

            // The mirror of the table flag: true only when loading has finished and aggregated
            // mode is on.
            _isShowingAggregatedPositions =
                this.CreateCalculatedField(nameof(IsShowingAggregatedPositions),
                    () => !_positionRepository.IsLoading && _mobileAggregatedPositionModeService.IsAggregatedModeEnabled);

            // Loading changes refresh both view-mode flags through OnIsLoadingChanged.
            _positionRepository.IsLoadingChanged += OnIsLoadingChanged;
            
            _tabToolbarItemsProvider = positionsTabViewModelToolbarItemsProvider();
        }

        public override System.Collections.Generic.IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection =>
            _tabToolbarItemsProvider.TabToolbarItemViewModelCollection;

        public override string AnalyticScreenId => "Positions";

        public bool IsListEmpty => _isListEmpty.Value;

        public bool IsShowingPositionsTableView => _isShowingPositionsTableView.Value;
        
        public bool IsShowingAggregatedPositions => _isShowingAggregatedPositions.Value;

        public UIThreadCollection<IPositionViewModel> Positions { get; }
        public IExpandableCollectionAdapter AggregatedPositions { get; }

        public IMobileCommand ClosePositionsCommand { get; }

        public bool IsClosePositionsCommandVisible => _isClosePositionsCommandVisible.Value;
        public ILoadingStatusViewModel LoadingStatusViewModel { get; }
        
        public override string Title => MobileStrings.Positions;
        
        public int PositionsCount => _positionsCount.Value;
        public IActionButtonViewModel ActionButtonViewModel { get; }
        public string BadgeText => _badgeText.Value;

        /// <summary>
        /// Gives null for zero positions and the count as text otherwise, for example 3 becomes
        /// "3".
        /// </summary>
        private string CalculatePositions()
        {
            int visiblePositionsCount = _positionsCount.Value;

            if (visiblePositionsCount <= 0)
                return null;

            return visiblePositionsCount.ToString();
        }

        private void OnPositionsCountChanged()
        {
            _badgeText.Refresh();
        }

        /// <summary>
        /// The mode value passed in is ignored; both flags read the service again.
        /// </summary>
        private void OnMobileAggregatedPositionModeServiceChanged(bool obj)
        {
            _isShowingAggregatedPositions.Refresh();
            _isShowingPositionsTableView.Refresh();
        }

        private void OnIsLoadingChanged()
        {
            _isShowingAggregatedPositions.Refresh();
            _isShowingPositionsTableView.Refresh();
        }

        /// <summary>
        /// Close-all is offered only when there are two or more positions, not for a single one.
        /// </summary>
        private bool CalculateIsClosePositionsCommandVisible() => _sortedPositionsViewModelCollection.Count > 1;

        private void PositionsChanged()
        {
            // Close-all visibility, count, badge and empty flag all depend on the sorted
            // collection's count.
            _isClosePositionsCommandVisible.Refresh();
            _positionsCount.Refresh();
            _badgeText.Refresh();
            _isListEmpty.Refresh();
        }

        /// <summary>
        /// A change in the filtered source runs the same refresh as a change in the sorted
        /// collection.
        /// </summary>
        private void FilteredPositionsChanged()
        {
            PositionsChanged();
        }

        /// <summary>
        /// Ascending by entry time, with missing times sorting last: two missing times compare as
        /// 0, a missing first gives 1, and a missing second gives -1.
        /// </summary>
        private static int CompareEntryTime(IPositionViewModel first, IPositionViewModel second)
        {
            if (first.EntryTime?.Value == null)
                return second.EntryTime?.Value == null ? 0 : 1;

            if (second.EntryTime?.Value == null)
                return -1;

            // Both values are known to be non-null here because the checks above returned
            // otherwise.
            var timeFirst = first.EntryTime.Value.Value;
            var timeSecond = second.EntryTime.Value.Value;

            return timeFirst.CompareTo(timeSecond);
        }

        /// <summary>
        /// Ordinal comparison is case-sensitive by character code, so "EURUSD" sorts before
        /// "eurusd".
        /// </summary>
        private static int CompareAggregatedPositions(IAggregatedPositionViewModel first,
            IAggregatedPositionViewModel second) => string.Compare(first.SymbolName, second.SymbolName, StringComparison.Ordinal);

        public override void Dispose()
        {
            // Handlers are detached before any of the objects they refresh from are disposed.
            _mobileAggregatedPositionModeService.Changed -= OnMobileAggregatedPositionModeServiceChanged;
            _sortedPositionsViewModelCollection.Changed -= PositionsChanged;
            _positionRepository.IsLoadingChanged -= OnIsLoadingChanged;
            _positionsCount.Changed -= OnPositionsCountChanged;
            FilteredPositions.Changed -= FilteredPositionsChanged;

            LoadingStatusViewModel.Dispose();
            
            ClosePositionsCommand.Dispose();

            // The filter is disposed after the close command built from it.
            _positionsFilter.DisposeIfDisposable();

            // The UI-thread wrappers are disposed before the filtered collections they sit on.
            Positions.Dispose();
            AggregatedPositions.Dispose();

            _tabToolbarItemsProvider.Dispose();
            FilteredPositions.Dispose();
            FilteredAggregatedPositions.Dispose();

            ActionButtonViewModel.Dispose();

            // The base tab is disposed last, after every owned object.
            base.Dispose();
        }
    }
}
