/*
 * Shows the history tab of one symbol. The base class receives a filter factory built from the
 * symbol context and the SymbolOverview tab kind, and this class supplies the per-symbol filter
 * settings and reacts when they change. The constructor subscribes to sorting and period changes
 * of the shared settings storage, then initializes the base and builds the items and the filter
 * description once. The same two rebuild steps run again whenever a change names this symbol.
 * Dispose removes both handlers before the base disposes, so the storage stops calling into a
 * released view model.
 */
using Core.Container;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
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
    /// History tab of one symbol (the symbol overview's): the closing deals of the context's symbol, filtered by
    /// SymbolHistoryFilterFactory, sorted and captioned by that symbol's settings.
    /// </summary>
    [Export(InstanceKind.InstancePerDependency, typeof(SymbolHistoryTabViewModel))]
    public sealed class SymbolHistoryTabViewModel : HistoryTabViewModelBase
    {
        /// <summary>
        /// The symbol's name is read from this context at each use, both to match settings events
        /// and to fetch settings, so it always follows the context's current symbol.
        /// </summary>
        private readonly ISymbolContext _symbolContext;

        /// <summary>
        /// The toolbar provider and header factories are called once here, so each tab gets its own
        /// provider and header. The filter factory is built from the same context, storage and date
        /// range service that the base also receives.
        /// </summary>
        public SymbolHistoryTabViewModel(
            ISymbolContext symbolContext,
            ILightDealRepository lightDealRepository,
            Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
            IDealViewModelFactory dealViewModelFactory,
            IViewModelCollectionFactory viewModelCollectionFactory,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
            Func<IRepositoryItems<INetProfitItem>, IRealizedPnLValueSource> realizedPnLFactory,
            Func<IMainHistoryTabViewModelToolbarItemsProvider> historyTabViewModelToolbarItemsProvider,
            IHistoryFilterSettingsStorage historyFilterSettingsStorage,
            IDealViewModelComparerFactory dealViewModelComparerFactory,
            IHistoryFilterDateRangeService historyFilterDateRangeService,
            Func<IMainHistoryTabHeaderViewModel> historyTabHeaderViewModelFactory,
            ICurrentCultureService currentCultureService,
            IMoneyFormatter moneyFormatter,
            IDepositAssetProvider depositAssetProvider)
            : base(
                new SymbolHistoryFilterFactory(symbolContext, historyFilterSettingsStorage, historyFilterDateRangeService),
                lightDealRepository,
                loadingStatusViewModelFactory,
                dealViewModelFactory,
                viewModelCollectionFactory,
                filteredRepositoryItemsCollectionFactory,
                realizedPnLFactory,
                TabsViewType.SymbolOverview,
                historyTabViewModelToolbarItemsProvider(),
                dealViewModelComparerFactory,
                historyFilterDateRangeService,
                historyFilterSettingsStorage,
                historyTabHeaderViewModelFactory(),
                currentCultureService,
                moneyFormatter,
                depositAssetProvider)
        {
            _symbolContext = symbolContext;
            // Sorting and period changes share one handler because both need the same rebuild of
            // items and description.
            HistoryFilterSettingsStorage.SortingChangedForSymbol += OnSettingsChangedForSymbol;
            HistoryFilterSettingsStorage.PeriodChangedForSymbol += OnSettingsChangedForSymbol;
            // _symbolContext is assigned before these calls because GetFilterSettings reads it,
            // and these steps may reach it.
            Initialize();
            UpdateItemsCollection();
            UpdateFilterDescriptionString();
        }

        private void OnSettingsChangedForSymbol(string symbolName)
        {
            // The storage raises these events for any symbol, and the names are compared with
            // ordinal string equality; a sorting change for another symbol returns here without
            // rebuilding this tab's list.
            if (symbolName != _symbolContext.Value.Name)
            {
                return;
            }

            UpdateItemsCollection();
            UpdateFilterDescriptionString();
        }

        /// <summary>
        /// Settings are looked up in storage on every call by the current symbol's name, so they
        /// reflect the latest sorting and period stored for it.
        /// </summary>
        protected override IHistoryFilterSymbolSettings GetFilterSettings()
        {
            return HistoryFilterSettingsStorage.GetCurrentSettingsForSymbol(_symbolContext.Value.Name);
        }

        public override void Dispose()
        {
            // Both handlers come off before base disposal, so storage events no longer reach this
            // instance.
            HistoryFilterSettingsStorage.SortingChangedForSymbol -= OnSettingsChangedForSymbol;
            HistoryFilterSettingsStorage.PeriodChangedForSymbol -= OnSettingsChangedForSymbol;
            base.Dispose();
        }
    }
}
