/*
 * The watchlist tab. The action button and toolbar items provider are built in the constructor,
 * while the symbol list and header are created only after the main application initialization
 * signal completes. A single change notification for all properties then tells bindings that they
 * exist. Dispose refuses a second call and disposes whichever children were created.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Controls.ActionButton;
#nullable enable

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist
{
    /// <summary>
    /// Registered under both the interface and the concrete type, one instance per child lifetime
    /// scope.
    /// </summary>
    [Export(typeof(IWatchlistTabViewModel), typeof(WatchlistTabViewModel), Kind = InstanceKind.SingleInstancePerChildLifetimeScope)]
    public sealed class WatchlistTabViewModel : TabViewModel, IWatchlistTabViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(WatchlistTabViewModel));

        private readonly IMainApplicationInitializedSignalService _mainApplicationInitializedSignalService;
        private readonly Func<IWatchlistSymbolListViewModel> _symbolListFactory;
        private readonly IWatchlistTabViewModelToolbarItemsProvider _toolbarItemsProvider;
        private readonly Func<IWatchlistHeaderViewModel> _watchlistHeaderFactory;
        private bool _isDisposed;

        public WatchlistTabViewModel(
            Func<IWatchlistSymbolListViewModel> symbolListFactory,
            Func<IWatchlistHeaderViewModel> watchlistHeaderFactory,
            IMainApplicationInitializedSignalService mainApplicationInitializedSignalService,
            ICreateOrderActionButtonViewModelFactory createOrderActionButtonViewModelFactory,
            Func<IWatchlistTabViewModelToolbarItemsProvider> watchlistViewModelToolbarItemsProvider)
        {
            _symbolListFactory = symbolListFactory;
            _watchlistHeaderFactory = watchlistHeaderFactory;
            _mainApplicationInitializedSignalService = mainApplicationInitializedSignalService;
            // The provider factory is invoked once. The tab owns the resulting provider and
            // disposes it.
            _toolbarItemsProvider = watchlistViewModelToolbarItemsProvider.Invoke();
            // The action button opens order creation with default parameters, so no side or symbol
            // is preselected.
            ActionButtonViewModel = createOrderActionButtonViewModelFactory.Create(new CreateOrderViewModelParameters());
            // InitializePrivate is async void, so the constructor returns before the symbol list
            // and header exist.
            InitializePrivate();
        }

        public override string AnalyticScreenId => "Watchlist";

        /// <summary>
        /// Null until the main application initialization signal completes, as is HeaderViewModel
        /// below.
        /// </summary>
        public IWatchlistSymbolListViewModel? WatchlistSymbolList { get; private set; }

        public IWatchlistHeaderViewModel? HeaderViewModel { get; private set; }

        public IActionButtonViewModel ActionButtonViewModel { get; }

        public override string Title => MobileStrings.Watchlists;

        public override IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection =>
            _toolbarItemsProvider.TabToolbarItemViewModelCollection;

        /// <summary>
        /// Waits for the application-initialized signal, creates the list and header, then raises
        /// change notifications for all properties, because their setters raise none individually.
        /// </summary>
        private async void InitializePrivate()
        {
            await _mainApplicationInitializedSignalService.Initialized;
            WatchlistSymbolList = _symbolListFactory.Invoke();
            HeaderViewModel = _watchlistHeaderFactory.Invoke();
            RaiseAllPropertiesChanged();
        }

        public override void Dispose()
        {
            // A second call logs a development error and returns, so children are never disposed
            // twice.
            if (_isDisposed)
            {
                _logger.DevError("Double dispose is prohibited For watchlist tab view model");
                return;
            }

            _isDisposed = true;
            ActionButtonViewModel.Dispose();
            // The null-conditional calls skip the list and header when Dispose runs before
            // initialization has created them.
            WatchlistSymbolList?.Dispose();
            HeaderViewModel?.Dispose();
            _toolbarItemsProvider.Dispose();
            base.Dispose();
        }
    }
}
