/*
 * Supplies the settings page with its tab view models and keeps them in step with the active
 * trading account. A singular async operation runs RefreshTabs at construction and again on each
 * account switch. Each run clears IsReady and waits for account info. On the first run only, it
 * creates and registers the tabs. Every run then recomputes the filtered list and sets IsReady.
 * Culture changes make every created tab re-raise its Title, and disposal detaches both listeners
 * and unregisters and disposes the tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Extensions;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation.Registry;
using Mobile.ViewModels.Settings.Alerts;
using Mobile.ViewModels.Settings.AssetsSettings;
using Mobile.ViewModels.Settings.QuickTrade;

namespace Mobile.ViewModels.Settings.Tabs
{
    /// <summary>
    /// Creates the four settings tabs once for each settings page, then re-filters them after each account switch.
    /// Consumers wait for IsReady before reading FilteredTabViewModels and TabTypeByKind.
    /// </summary>
    [Export(InstanceKind.PerDependency, typeof(ISettingsTabProvider))]
    public class SettingsTabProvider : ReadyStatusProviderBase, ISettingsTabProvider, ICurrentCultureChangedListener
    {
        private readonly ITradingAccountSwitchedEventSource _accountSwitchedEventSource;
        private readonly IActiveTabViewModelRegistry _activeTabViewModelRegistry;
        private readonly Func<IAlertsSettingsTabViewModel> _alertSettingsTabViewModelFactory;
        private readonly Func<IAssetsSettingsTabViewModel> _assetSettingsViewModelFactory;
        private readonly ICurrentCultureService _currentCultureService;
        private readonly Func<IGeneralSettingsTabViewModel> _generalSettingsViewModelFactory;
        private readonly IQuickTradeSettingsTabViewModelFactory _quickTradeSettingsViewModelFactory;
        /// <summary>
        /// Runs RefreshTabs. It is started from the constructor and from OnAccountSwitched, and
        /// disposed last in Dispose.
        /// </summary>
        private readonly ISingularAsyncOperation _refreshTabsOperation;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        /// <summary>
        /// Null until the first refresh gets past account readiness. It serves both as the
        /// create-once flag and as the guard for culture changes.
        /// </summary>
        private SettingTab[] _tabs;
        /// <summary>
        /// Kept so Dispose can unregister and dispose exactly the instances that were registered.
        /// </summary>
        private ITabViewModel[] _tabViewModels;
        /// <summary>
        /// Empty until the first refresh finishes, then replaced with a new array on every refresh.
        /// </summary>
        public IEnumerable<ITabViewModel> FilteredTabViewModels { get; private set; } = Array.Empty<ITabViewModel>();
        public Dictionary<SettingTabKind, Type> TabTypeByKind { get; private set; } = new();

        public SettingsTabProvider(IActiveTabViewModelRegistry activeTabViewModelRegistry,
            Func<IGeneralSettingsTabViewModel> generalSettingsViewModelFactory,
            Func<IAlertsSettingsTabViewModel> alertSettingsTabViewModelFactory,
            Func<IAssetsSettingsTabViewModel> assetSettingsViewModelFactory,
            IQuickTradeSettingsTabViewModelFactory quickTradeSettingsViewModelFactory,
            ITradingAccountInfoRepository tradingAccountInfoRepository,
            ITradingAccountSwitchedEventSource accountSwitchedEventSource,
            ISingularAsyncOperationFactory singularAsyncOperationFactory,
            ICurrentCultureService currentCultureService)
            : base(ThreadKind.Main)
        {
            _activeTabViewModelRegistry = activeTabViewModelRegistry;
            _generalSettingsViewModelFactory = generalSettingsViewModelFactory;
            _alertSettingsTabViewModelFactory = alertSettingsTabViewModelFactory;
            _assetSettingsViewModelFactory = assetSettingsViewModelFactory;
            _quickTradeSettingsViewModelFactory = quickTradeSettingsViewModelFactory;
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _accountSwitchedEventSource = accountSwitchedEventSource;
            _currentCultureService = currentCultureService;

            // Subscribed before the first refresh starts, so a switch that arrives during startup
            // also starts the operation.
            _accountSwitchedEventSource.AccountSwitched += OnAccountSwitched;
            _refreshTabsOperation = singularAsyncOperationFactory.Create(nameof(SettingsTabProvider), RefreshTabs);
            _refreshTabsOperation.Start();

            _currentCultureService.CurrentCultureChangedEvent.AddListener(this);
        }

        public void OnCurrentCultureChanged()
        {
            // Before the first refresh creates tabs, there are no titles to update.
            if (_tabs is null)
                return;

            foreach (var settingTab in _tabs)
            {
                // Raising Title makes bound views read the title again, now in the new culture.
                settingTab.ViewModel.RaisePropertyChanged(nameof(ITabViewModel.Title));
            }
        }

        private async Task RefreshTabs(IPublicCancellationToken cancellationToken)
        {
            // Consumers waiting on readiness hold off while the filtered list may be out of date.
            IsReady = false;

            // The Assets filter below reads TradingAccountInfo, so account data must be loaded
            // first.
            await _tradingAccountInfoRepository.ReadyAsync(cancellationToken);

            // Tabs are built only once. Later refreshes reuse the same view models and only filter
            // them again.
            if (_tabs is null)
            {
                // ToArray runs the lazy CreateTabs iterator once, so each factory is called
                // exactly one time here.
                _tabs = CreateTabs()
                    .ToArray();
                _tabViewModels = _tabs.Select(t => t.ViewModel)
                    .ToArray();
                _activeTabViewModelRegistry.RegisterAll(_tabViewModels);
                // Maps each kind to the runtime type its factory returned. ToDictionary would
                // throw on a repeated kind, but CreateTabs yields four distinct ones.
                TabTypeByKind = _tabs.ToDictionary(t => t.TabKind,
                    t => t.ViewModel.GetType());
            }

            FilteredTabViewModels = GetFilteredTabViewModelsCollection(_tabs);

            IsReady = true;
        }

        private void OnAccountSwitched()
        {
            _refreshTabsOperation.Start();
        }

        private IEnumerable<ITabViewModel> GetFilteredTabViewModelsCollection(SettingTab[] allTabs)
        {
            // && binds tighter than ||, so every non-Assets tab is kept, and Assets is kept only
            // when the account is neither fake spread betting nor Limited. For a Limited account
            // the result is General, Alerts, QuickTrade.
            return allTabs.Where(t => t.TabKind != SettingTabKind.Assets ||
                                      !_tradingAccountInfoRepository.TradingAccountInfo.IsFakeSpreadBetting &&
                                      _tradingAccountInfoRepository.TradingAccountInfo.TraderAccountType !=
                                      AccountType.Limited)
                .Select(x => x.ViewModel)
                .ToArray();
        }

        /// <summary>
        /// The yield order here sets the tab order: General, Alerts, Assets, QuickTrade.
        /// </summary>
        private IEnumerable<SettingTab> CreateTabs()
        {
            var generalVm = _generalSettingsViewModelFactory();
            yield return new SettingTab(SettingTabKind.General, generalVm);

            var alertsVm = _alertSettingsTabViewModelFactory();
            yield return new SettingTab(SettingTabKind.Alerts, alertsVm);

            var assetsVm = _assetSettingsViewModelFactory();
            yield return new SettingTab(SettingTabKind.Assets, assetsVm);

            var quickTradeVm = _quickTradeSettingsViewModelFactory.Create();
            yield return new SettingTab(SettingTabKind.QuickTrade, quickTradeVm);
        }

        public void Dispose()
        {
            _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);

            _accountSwitchedEventSource.AccountSwitched -= OnAccountSwitched;

            // Null when no refresh got far enough to create tabs, in which case nothing was
            // registered.
            if (_tabViewModels is not null)
                _activeTabViewModelRegistry.UnregisterAndDisposeAll(_tabViewModels);

            _refreshTabsOperation.Dispose();
        }
    }

    /// <summary>
    /// Pairs a tab kind with its view model. It is used both for filtering by kind and for building
    /// TabTypeByKind.
    /// </summary>
    public class SettingTab
    {
        public SettingTab(SettingTabKind tabKind, ITabViewModel viewModel)
        {
            TabKind = tabKind;
            ViewModel = viewModel;
        }

        public SettingTabKind TabKind { get; }
        public ITabViewModel ViewModel { get; }
    }
}
