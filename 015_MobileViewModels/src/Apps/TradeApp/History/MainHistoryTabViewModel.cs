/*
 * Main-tab history view model covering all symbols. It passes the base an
 * AllSymbolsHistoryFilterFactory, the main tab type, and a toolbar provider and header view model
 * created fresh from their factories. Filter settings come from the all-symbols settings in the
 * storage. The constructor subscribes to sorting and period changes, then calls Initialize, and
 * only after that re-sorts and builds the description. Any later change to those settings repeats
 * that re-sort and rebuild.
 */
using Core.Container;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Time;
using Mobile.Domain.Trade.History;
using Mobile.Domain.Trade.TradeStatistics;
using Mobile.Domain.Trading.Deals;
using Mobile.ViewModels.Apps.TradeApp.History.Header;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Instrumentation.Formatting;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.History
{
    /// <summary>
    /// Registered in the container under both the interface and the concrete type.
    /// </summary>
    [Export(InstanceKind.Dependency, typeof(IMainHistoryTabViewModel), typeof(MainHistoryTabViewModel))]
    public sealed class MainHistoryTabViewModel : HistoryTabViewModelBase, IMainHistoryTabViewModel
    {
        public MainHistoryTabViewModel(
            ILightDealRepository lightDealRepository,
            Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
            IDealViewModelFactory dealViewModelFactory,
            IViewModelCollectionFactory viewModelCollectionFactory,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
            Func<IRepositoryItems<INetProfitItem>, IRealizedPnLValueSource> realizedPnLFactory,
            Func<IMainHistoryTabViewModelToolbarItemsProvider> mainHistoryTabViewModelToolbarItemsProvider,
            IHistoryFilterSettingsStorage historyFilterSettingsStorage,
            IDealViewModelComparerFactory dealViewModelComparerFactory,
            IHistoryFilterDateRangeService historyFilterDateRangeService,
            ILocalTimeService localTimeService,
            Func<IMainHistoryTabHeaderViewModel> historyTabHeaderViewModelFactory,
            ICurrentCultureService currentCultureService,
            IMoneyFormatter moneyFormatter,
            IDepositAssetProvider depositAssetProvider)
            : base(
                new AllSymbolsHistoryFilterFactory(
                    historyFilterSettingsStorage,
                    historyFilterDateRangeService),
                lightDealRepository,
                loadingStatusViewModelFactory,
                dealViewModelFactory,
                viewModelCollectionFactory,
                filteredRepositoryItemsCollectionFactory,
                realizedPnLFactory,
                TabsViewType.MainTabs,
                mainHistoryTabViewModelToolbarItemsProvider(),
                dealViewModelComparerFactory,
                historyFilterDateRangeService,
                historyFilterSettingsStorage,
                historyTabHeaderViewModelFactory(),
                currentCultureService,
                moneyFormatter,
                depositAssetProvider)
        {
            HistoryFilterSettingsStorage = historyFilterSettingsStorage;
            // Sorting and period changes share one handler, because either can change the list
            // order or the description text.
            HistoryFilterSettingsStorage.SortingChangedForAll += OnSettingsChangedForAll;
            HistoryFilterSettingsStorage.PeriodChangedForAll += OnSettingsChangedForAll;
            // Initialize must come before UpdateItemsCollection, which re-sorts the collection
            // Initialize creates; the description is built once here so it is not empty until the
            // first event.
            Initialize();
            UpdateItemsCollection();
            UpdateFilterDescriptionString();
        }

        private void OnSettingsChangedForAll()
        {
            UpdateItemsCollection();
            UpdateFilterDescriptionString();
        }

        /// <summary>
        /// Supplies the base with the all-symbols settings, which drive both the comparer and the
        /// description.
        /// </summary>
        protected override IHistoryFilterSymbolSettings GetFilterSettings()
        {
            return HistoryFilterSettingsStorage.CurrentAllSymbolsSettings;
        }

        /// <summary>
        /// Unsubscribes from the storage before the base disposes the rest.
        /// </summary>
        public override void Dispose()
        {
            HistoryFilterSettingsStorage.SortingChangedForAll -= OnSettingsChangedForAll;
            HistoryFilterSettingsStorage.PeriodChangedForAll -= OnSettingsChangedForAll;
            base.Dispose();
        }
    }
}
