/*
 * Base view model for a history tab: it filters the light-deal repository twice, once for the
 * listed deals and once for the total, and sums realized profit/loss over each filtered set. It
 * exposes each sum as a formatted string and a profit sign, a sorted UI-thread collection of deal
 * view models, and a text describing the filter period. The P/L fields refresh when their value
 * source invalidates or when the deposit asset becomes ready. The description is rebuilt when the
 * date range service changes readiness, asks for recalculation, or the culture changes. A subclass
 * supplies GetFilterSettings and must call Initialize before UpdateItemsCollection; Dispose
 * unsubscribes every handler and disposes the owned objects.
 */
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Deals;
using Mobile.Domain.Extensions;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Trade.History;
using Mobile.Domain.Trade.TradeStatistics;
using Mobile.Domain.Trading.Deals;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.History.Header;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Analytic;
using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.Apps.TradeApp.History
{
    public abstract class HistoryTabViewModelBase : TabViewModel, IHistoryTabViewModel, ICurrentCultureChangedListener
    {
        private readonly ICurrentCultureService _currentCultureService;
        private readonly IDealViewModelComparerFactory _dealViewModelComparerFactory;
        private readonly IDealViewModelFactory _dealViewModelFactory;
        private readonly IDepositAssetProvider _depositAssetProvider;
        private readonly IThreadSafeField<string> _filterDescriptionString;
        private readonly IFilteredRepositoryItemsCollection<IClosingLightDeal> _filteredDeals;
        private readonly IFilteredRepositoryItemsCollection<IClosingLightDeal> _filteredDealsForTotal;
        private readonly IHistoryFilter _historyFilter;
        private readonly IHistoryFilterDateRangeService _historyFilterDateRangeService;
        private readonly IHistoryFilter _historyFilterForTotal;
        private readonly IThreadSafeField<UIThreadCollection<IDealViewModel>> _itemsField;
        private readonly ICalculatedField<string> _realizedPlFormattedField;
        private readonly ICalculatedField<ProfitSign> _realizedPlSignField;
        private readonly IRealizedPnLValueSource _realizedPlValueSource;
        private readonly ICalculatedField<string> _realizedTotalPlFormattedField;
        private readonly ICalculatedField<ProfitSign> _realizedTotalPlSignField;
        private readonly IRealizedPnLValueSource _realizedTotalPlValueSource;
        private readonly IHistoryTabViewModelToolbarItemsProvider _tabToolbarItemsProvider;
        private readonly IViewModelCollectionFactory _viewModelCollectionFactory;

        /// <summary>
        /// Stays null until Initialize runs, so UpdateItemsCollection relies on Initialize having
        /// been called first.
        /// </summary>
        private ISortedViewModelCollection<IDealViewModel> _sortedViewModelCollection;
        /// <summary>
        /// Protected so subclasses can read the current settings from it and subscribe to its
        /// change events.
        /// </summary>
        protected IHistoryFilterSettingsStorage HistoryFilterSettingsStorage;

        protected HistoryTabViewModelBase(
            IHistoryFilterFactory historyFilterFactory,
            ILightDealRepository lightDealRepository,
            Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
            IDealViewModelFactory dealViewModelFactory,
            IViewModelCollectionFactory viewModelCollectionFactory,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
            Func<IRepositoryItems<INetProfitItem>, IRealizedPnLValueSource> realizedPnLFactory,
            TabsViewType tabsViewType,
            IHistoryTabViewModelToolbarItemsProvider historyTabViewModelToolbarItemsProvider,
            IDealViewModelComparerFactory dealViewModelComparerFactory,
            IHistoryFilterDateRangeService historyFilterDateRangeService,
            IHistoryFilterSettingsStorage historyFilterSettingsStorage,
            IHistoryTabHeaderViewModelBase historyTabHeaderViewModel,
            ICurrentCultureService currentCultureService,
            IMoneyFormatter moneyFormatter,
            IDepositAssetProvider depositAssetProvider)
        {
            HistoryFilterSettingsStorage = historyFilterSettingsStorage;
            _currentCultureService = currentCultureService;
            _depositAssetProvider = depositAssetProvider;
            _currentCultureService.CurrentCultureChangedEvent.AddListener(this, true);
            _dealViewModelFactory = dealViewModelFactory;
            _viewModelCollectionFactory = viewModelCollectionFactory;
            _dealViewModelComparerFactory = dealViewModelComparerFactory;
            _historyFilterDateRangeService = historyFilterDateRangeService;
            // The rest of the construction runs inside a measured trace scope that closes at the
            // end of the using block.
            using (SystemTrace.Measure(() => "HistoryTabViewModelBase ctor"))
            {
                TabsViewType = tabsViewType;
                // The repository itself is passed as the loading status provider, so the loading
                // indicator follows the deal repository.
                LoadingStatusViewModel = loadingStatusViewModelFactory(lightDealRepository);
                HistoryTabHeaderViewModel = historyTabHeaderViewModel;
                // Two separate filters: the first drives the visible list and its P/L, and the one
                // from CreateForTotal drives the total P/L.
                _historyFilter = historyFilterFactory.Create();
                _historyFilterForTotal = historyFilterFactory.CreateForTotal();
                // Both filtered collections view the same repository items and differ only in the
                // filter applied.
                _filteredDeals = filteredRepositoryItemsCollectionFactory.Create(lightDealRepository.Items, _historyFilter);
                _filteredDealsForTotal =
                    filteredRepositoryItemsCollectionFactory.Create(lightDealRepository.Items, _historyFilterForTotal);
                _itemsField = ThreadSafeFields.CreateMutable(this, Array.Empty<IDealViewModel>().AsUIThreadCollection());
                _realizedPlValueSource = realizedPnLFactory(_filteredDeals);
                _realizedTotalPlValueSource = realizedPnLFactory(_filteredDealsForTotal);
                // Until the deposit asset is ready its Digits are unknown, so the raw decimal
                // ToString is shown; once ready, the value is formatted with that precision, e.g.
                // Digits 2 formats 12.5 with two decimal places.
                _realizedPlFormattedField = CalculatedFields.CreateCalculatedField(this, nameof(RealizedPLFormatted),
                    () => _depositAssetProvider.IsNotReady()
                        ? _realizedPlValueSource.Value.ToString()
                        : moneyFormatter.FormatWithPrecision(_realizedPlValueSource.Value, _depositAssetProvider.DepositAsset.Info.Digits));
                _realizedPlSignField = CalculatedFields.CreateCalculatedField(this, nameof(RealizedPLSign),
                    () => _realizedPlValueSource.Value.ToProfitSign());
                _realizedTotalPlFormattedField = CalculatedFields.CreateCalculatedField(this,
                    nameof(RealizedTotalPLFormatted),
                    () => _depositAssetProvider.IsNotReady()
                        ? _realizedTotalPlValueSource.Value.ToString()
                        : moneyFormatter.FormatWithPrecision(_realizedTotalPlValueSource.Value, _depositAssetProvider.DepositAsset.Info.Digits));
                _realizedTotalPlSignField = CalculatedFields.CreateCalculatedField(this, nameof(RealizedTotalPLSign),
                    () => _realizedTotalPlValueSource.Value.ToProfitSign());
                _filterDescriptionString = ThreadSafeFields.CreateMutable<string>(this);
                _tabToolbarItemsProvider = historyTabViewModelToolbarItemsProvider;
                // Both date range events lead to the same rebuild, because the description depends
                // on the service being ready and on the range it calculates.
                _historyFilterDateRangeService.IsReadyChanged += UpdateFilterDescriptionString;
                _historyFilterDateRangeService.RecalculationRequired += UpdateFilterDescriptionString;
                _realizedPlValueSource.Invalidated += UpdateRealizedPl;
                _realizedTotalPlValueSource.Invalidated += UpdateTotalRealizedPl;
                // Readiness of the deposit asset refreshes both P/L pairs, since the formatted
                // text switches from raw ToString to asset-precision formatting at that point.
                _depositAssetProvider.Ready += UpdateRealizedPl;
                _depositAssetProvider.Ready += UpdateTotalRealizedPl;
            }
        }

        /// <summary>
        /// Null until a subclass calls Initialize, which sets it to a UI-thread view of the sorted
        /// collection.
        /// </summary>
        public UIThreadCollection<IDealViewModel> Items { get; private set; }

        public string RealizedPLFormatted => _realizedPlFormattedField.Value;

        public string RealizedTotalPLFormatted => _realizedTotalPlFormattedField.Value;

        public ProfitSign RealizedPLSign => _realizedPlSignField.Value;

        public ProfitSign RealizedTotalPLSign => _realizedTotalPlSignField.Value;

        public string FilterDescriptionString
        {
            // Backed by a thread-safe field; the setter passes the property name along with the
            // new value.
            get => _filterDescriptionString.Get();
            private set => _filterDescriptionString.Set(value, nameof(FilterDescriptionString));
        }

        public TabsViewType TabsViewType { get; }

        public ILoadingStatusViewModel LoadingStatusViewModel { get; }

        public IHistoryTabHeaderViewModelBase HistoryTabHeaderViewModel { get; }

        public override string Title => MobileStrings.History;

        public override string AnalyticScreenId => "History";

        public override IReadOnlyCollection<Base.TabToolbarItems.IToolbarItemViewModel>
            TabToolbarItemViewModelCollection =>
            _tabToolbarItemsProvider.TabToolbarItemViewModelCollection;

        /// <summary>
        /// Only the description needs rebuilding here, since it contains the period display name
        /// and formatted dates.
        /// </summary>
        void ICurrentCultureChangedListener.OnCurrentCultureChanged()
        {
            UpdateFilterDescriptionString();
        }

        /// <summary>
        /// The formatted text and the sign derive from the same value, so both are refreshed
        /// together.
        /// </summary>
        private void UpdateRealizedPl()
        {
            _realizedPlFormattedField.Refresh();
            _realizedPlSignField.Refresh();
        }

        private void UpdateTotalRealizedPl()
        {
            _realizedTotalPlFormattedField.Refresh();
            _realizedTotalPlSignField.Refresh();
        }

        /// <summary>
        /// Builds the sorted collection over the filtered deals, creating a view model for each
        /// deal through the factory and ordering them with a comparer from the current settings.
        /// GetFilterSettings is abstract, so a subclass must call this only once its settings
        /// source is in place.
        /// </summary>
        protected void Initialize()
        {
            _sortedViewModelCollection = _viewModelCollectionFactory.CreateSorted(
                _filteredDeals,
                _dealViewModelFactory.Create,
                CreateComparer());
            Items = _sortedViewModelCollection.AsUIThreadCollection();
        }

        /// <summary>
        /// Reads sorting type and sort key from the subclass's current settings each time, so a new
        /// comparer reflects the latest choices.
        /// </summary>
        private IItemsComparer<IDealViewModel> CreateComparer()
        {
            var symbolSettings = GetFilterSettings();
            return _dealViewModelComparerFactory.Create(symbolSettings.SortingType, symbolSettings.SortBy);
        }

        /// <summary>
        /// Replaces the comparer and re-sorts the existing collection rather than rebuilding it;
        /// requires Initialize to have run.
        /// </summary>
        protected void UpdateItemsCollection()
        {
            _sortedViewModelCollection.NotNull().SetComparerAndSort(CreateComparer());
        }

        protected abstract IHistoryFilterSymbolSettings GetFilterSettings();

        protected void UpdateFilterDescriptionString()
        {
            FilterDescriptionString = CalculateFilterDescription();
        }

        /// <summary>
        /// Returns an empty string while the date range service is not ready; otherwise it builds
        /// "&lt;period name&gt;: &lt;start&gt; - &lt;end&gt;", with both ends in dd/MM/yyyy format
        /// and taken from CalculateRangeInUserTime.
        /// </summary>
        private string CalculateFilterDescription()
        {
	        if (!_historyFilterDateRangeService.IsReady)
	        {
		        return string.Empty;
	        }
	        
            var symbolSettings = GetFilterSettings();
            var rangeInGMT = _historyFilterDateRangeService.CalculateRangeInUserTime(symbolSettings);
            return $"{symbolSettings.Period.ToDisplayName()}: {"{0:dd/MM/yyyy}".Format(rangeInGMT.Item1)} - {"{0:dd/MM/yyyy}".Format(rangeInGMT.Item2)}";
        }

        /// <summary>
        /// Handlers are removed first so no refresh runs against fields disposed further down;
        /// base.Dispose comes last.
        /// </summary>
        public override void Dispose()
        {
            _historyFilterDateRangeService.IsReadyChanged -= UpdateFilterDescriptionString;
            _historyFilterDateRangeService.RecalculationRequired -= UpdateFilterDescriptionString;
            _realizedPlValueSource.Invalidated -= UpdateRealizedPl;
            _realizedTotalPlValueSource.Invalidated -= UpdateTotalRealizedPl;
            _depositAssetProvider.Ready -= UpdateRealizedPl;
            _depositAssetProvider.Ready -= UpdateTotalRealizedPl;
            _realizedPlValueSource.Dispose();
            _realizedTotalPlValueSource.Dispose();
            _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
            HistoryTabHeaderViewModel.Dispose();
            LoadingStatusViewModel.Dispose();
            _filterDescriptionString.Dispose();
            Items.NotNull().Dispose();
            _filteredDeals.Dispose();
            _filteredDealsForTotal.Dispose();
            _tabToolbarItemsProvider.Dispose();
            _itemsField.Dispose();
            _historyFilter.Dispose();
            _historyFilterForTotal.Dispose();
            base.Dispose();
        }
    }
}
