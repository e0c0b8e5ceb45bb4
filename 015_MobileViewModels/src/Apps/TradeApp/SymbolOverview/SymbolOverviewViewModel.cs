/*
 * Drives the tabbed symbol overview page for one symbol, chosen by the name in
 * SymbolOverviewViewModelParameters. InitializeAsync builds the symbol context from that name and
 * derives everything else from it: a not-found watcher, plugin buttons, the status message, a
 * symbol selector in Demo mode only, and the tabs. The page and the shared tablet full-screen
 * chart context keep the same symbol in both directions. Outside warm-up mode, initialization
 * pushes this symbol into the shared context, and from then on the page adopts any non-null symbol
 * the shared context changes to. Dispose unsubscribes from both events and disposes every object
 * the page created.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Plugin;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.TestInstrumentation;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Controls.SymbolSelector;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Instrumentation.ContextWatcher;
using Mobile.ViewModels.Plugins.PluginsPanel;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Symbols.Watcher;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview
{
	/// <summary>
	/// Opens on the Overview tab unless the caller sets DesiredTabKind to another tab.
	/// </summary>
	public class SymbolOverviewViewModelParameters : TabbedViewModelInitParameters<SymbolOverviewTabs>
	{
		public SymbolOverviewViewModelParameters()
		{
			DesiredTabKind = SymbolOverviewTabs.Overview;
		}

		public string SymbolName { get; set; }

		public bool IsWarmUpMode { get; set; }

		public bool OpenFullScreenChartSettingsForWebDev { get; set; }

		public long? PluginId { get; set; }

		/// <summary>
		/// Only the symbol name and tab kind appear in this text; the flags and PluginId are left
		/// out.
		/// </summary>
		public override string ToString()
		{
			return $"SymbolName: {SymbolName}, DesiredTabKind: {DesiredTabKind}";
		}
	}

	[Export(InstanceKind.AutoResolve, typeof(ISymbolOverviewViewModel), typeof(SymbolOverviewViewModel))]
	public class SymbolOverviewViewModel : TabbedPageViewModel<SymbolOverviewViewModelParameters, SymbolOverviewTabs>, ISymbolOverviewViewModel
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger();

		private readonly IDeviceInfoProvider _deviceInfoProvider;
		private readonly Lazy<INavigateToFullChartSettingsService> _navigateToFullChartSettingsServiceLazy;
		private readonly INavigationService _navigationService;
		private readonly IPluginButtonsControlViewModelFactory _pluginButtonsControlViewModelFactory;
		private readonly ISymbolContextFactoryWithoutLifetimeScope _symbolContextFactoryWithoutLifetimeScope;
		private readonly ISymbolContextWatcherFactory _symbolContextWatcherFactory;
		private readonly ISymbolOverviewTabsPluginsFilter _symbolOverviewTabsPluginsFilter;
		private readonly Func<ISymbolContext, long?, ISymbolOverviewTabsProvider> _symbolOverviewTabsProviderFactory;
		private readonly Func<ISymbolContext, ISymbolSelectorViewModel> _symbolSelectorViewModelFactory;
		private readonly Func<ISymbolContext, ISymbolStatusMessageForSymbolOverviewViewModel> _symbolStatusMessageViewModelFactory;
		private readonly ITabletFullScreenChartContext _tabletFullScreenChartContext;

		private IRepositoryContextWatcher<ISymbol> _symbolContextWatcher;
		private ISymbolOverviewTabsProvider _symbolOverviewTabsProvider;

		public SymbolOverviewViewModel(
			INavigationService navigationService,
			IMainThreadDispatcher mainThreadDispatcher,
			IPrivateCancellationTokenFactory privateCancellationTokenFactory,
			ISymbolOverviewIsWarmupNeededObserver isWarmupNeededObserver,
			Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
			ISymbolOverviewTabKindToViewModelTypeDictionary symbolOverviewTabKindToViewModelTypeDictionary,
			IScreenAnalyticService screenAnalyticService,
			ITabletFullScreenChartContext tabletFullScreenChartContext,
			IDeviceInfoProvider deviceInfoProvider,
			ISymbolContextFactoryWithoutLifetimeScope symbolContextFactoryWithoutLifetimeScope,
			Func<ISymbolContext, long?, ISymbolOverviewTabsProvider> symbolOverviewTabsProviderFactory,
			Func<ISymbolContext, ISymbolStatusMessageForSymbolOverviewViewModel> symbolStatusMessageForSymbolOverviewViewModelFactory,
			Func<ISymbolContext, ISymbolSelectorViewModel> symbolSelectorViewModelFactory,
			ISymbolContextWatcherFactory symbolContextWatcherFactory,
			ICurrentCultureService currentCultureService,
			IValidationAdapterFactory validationAdapterFactory,
			IPluginButtonsControlViewModelFactory pluginButtonsControlViewModelFactory,
			ISymbolOverviewTabsPluginsFilter symbolOverviewTabsPluginsFilter,
			Lazy<INavigateToFullChartSettingsService> navigateToFullChartSettingsServiceLazy,
			Func<IAlertsPanelViewModel> alertsPanelViewModelFactory,
			IBuildConfiguration buildConfiguration)
			: base(
				mainThreadDispatcher,
				privateCancellationTokenFactory,
				fluidOnBoardingRibbonViewModelFactory,
				screenAnalyticService,
				currentCultureService,
				validationAdapterFactory)
		{
			// Every constructed instance clears the shared observer's warm-up flag, whatever the
			// parameters later passed to InitializeAsync.
			isWarmupNeededObserver.IsWarmupNeeded = false;
			_navigationService = navigationService;
			_tabletFullScreenChartContext = tabletFullScreenChartContext;
			_deviceInfoProvider = deviceInfoProvider;
			_symbolContextFactoryWithoutLifetimeScope = symbolContextFactoryWithoutLifetimeScope;
			_symbolOverviewTabsProviderFactory = symbolOverviewTabsProviderFactory;
			_symbolStatusMessageViewModelFactory = symbolStatusMessageForSymbolOverviewViewModelFactory;
			_symbolSelectorViewModelFactory = symbolSelectorViewModelFactory;
			_symbolContextWatcherFactory = symbolContextWatcherFactory;
			_pluginButtonsControlViewModelFactory = pluginButtonsControlViewModelFactory;
			_symbolOverviewTabsPluginsFilter = symbolOverviewTabsPluginsFilter;
			_navigateToFullChartSettingsServiceLazy = navigateToFullChartSettingsServiceLazy;
			// Fixed at construction from the build configuration; the property has no setter, so
			// it cannot change later.
			IsPluginButtonsControlVisible = buildConfiguration.ShowWebviewPlugins;
			TabKindToViewModelTypeDictionary = symbolOverviewTabKindToViewModelTypeDictionary.Create();
			// Alerts is created here, not in InitializeAsync, so it exists even if initialization
			// never runs; for that reason Dispose calls it without a null check.
			Alerts = alertsPanelViewModelFactory();
		}

		public event Action SymbolContextChanged;

		protected override Dictionary<SymbolOverviewTabs, Type> TabKindToViewModelTypeDictionary { get; }

		public ISymbolSelectorViewModel SymbolSelectorViewModel { get; private set; }

		public ISymbolStatusMessageForSymbolOverviewViewModel SymbolStatusMessageViewModel { get; private set; }

		public ISymbolContext SymbolContext { get; private set; }

		public bool IsPluginButtonsControlVisible { get; }

		public IPluginButtonsControlViewModel PluginButtonsControl { get; private set; }

		public IAlertsPanelViewModel Alerts { get; }

		/// <summary>
		/// Copies the shared chart context's symbol into this page's context. It stops when the
		/// page is not yet initialized, when the symbols already match, or when the shared symbol
		/// is null. For example, if the shared context clears its symbol to null, this page keeps
		/// showing its current symbol.
		/// </summary>
		private void UpdateSymbolFromGlobalContext()
		{
			if (SymbolContext == null)
			{
				return;
			}

			// Skipping an equal symbol avoids assigning SymbolContext.Value again with the value
			// it already holds.
			if (SymbolContext.Value == _tabletFullScreenChartContext.Symbol)
			{
				return;
			}

			if (_tabletFullScreenChartContext.Symbol != null)
			{
				SymbolContext.Value = _tabletFullScreenChartContext.Symbol;
			}
		}

		private void OnGlobalContextSymbolChanged()
		{
			UpdateSymbolFromGlobalContext();
		}

		protected override async Task InitializeAsync(SymbolOverviewViewModelParameters parameters,
			IPublicCancellationToken cancellationToken)
		{
			_logger.Info("Initialize. SymbolName:" + parameters.SymbolName);
			using (SystemTrace.Measure())
			{
				await base.InitializeAsync(parameters, cancellationToken);
				var symbolContext = await _symbolContextFactoryWithoutLifetimeScope.CreateForSomeSymbolAsync(parameters.SymbolName, cancellationToken);
				SymbolContext = symbolContext;
				_symbolContextWatcher = _symbolContextWatcherFactory.Create(symbolContext);
				PluginButtonsControl = _pluginButtonsControlViewModelFactory.Create(
					_symbolOverviewTabsPluginsFilter,
					PluginPlacement.SymbolOverview,
					SymbolContext);
				// Raised after SymbolContext and PluginButtonsControl are set, but before the
				// status message, selector and tabs exist. On first initialization a handler
				// reading those still sees null.
				SymbolContextChanged?.Raise();
				SymbolStatusMessageViewModel = _symbolStatusMessageViewModelFactory(symbolContext);
				// The status message property has a private setter that raises no notification, so
				// the change is announced here. SymbolSelectorViewModel and PluginButtonsControl
				// get no such call.
				RaisePropertyChanged(nameof(SymbolStatusMessageViewModel));

				// Outside Demo mode the selector stays null, which is why Dispose uses a
				// null-conditional call on it.
				if (_deviceInfoProvider.AppMode == AppMode.Demo)
				{
					SymbolSelectorViewModel = _symbolSelectorViewModelFactory(symbolContext);
				}

				// If the watcher reports the symbol as not found, the page closes itself through
				// the navigation service.
				_symbolContextWatcher.ItemNotFound += OnSymbolNotFound;

				await InitializeTabs(symbolContext, parameters.PluginId);

				// A warm-up instance does not change the shared chart symbol, but the subscription
				// below still runs, so it follows later changes.
				if (!parameters.IsWarmUpMode)
				{
					// This push happens before OnGlobalContextSymbolChanged is attached, so the
					// handler is not subscribed while this page sets the shared symbol.
					_tabletFullScreenChartContext.ChangeSymbol(SymbolContext.Value);
				}

				_tabletFullScreenChartContext.SymbolChanged += OnGlobalContextSymbolChanged;

				// Opening the chart settings comes last, after the tabs and the shared-context
				// link are in place.
				if (parameters.OpenFullScreenChartSettingsForWebDev)
				{
					await _navigateToFullChartSettingsServiceLazy.Value.Navigate(symbolContext, cancellationToken);
				}
			}
		}

		private async Task InitializeTabs(ISymbolContext symbolContext, long? pluginId)
		{
			// The provider is stored in a field so Dispose can release it along with the tabs it
			// supplied.
			_symbolOverviewTabsProvider = _symbolOverviewTabsProviderFactory(symbolContext, pluginId);
			var tabs = _symbolOverviewTabsProvider.Tabs;
			AddTabs(tabs);
		}

		private void OnSymbolNotFound()
		{
			// Handing this instance to TryDisposeAndClose lets navigation both close the page and
			// dispose it.
			_navigationService.TryDisposeAndClose(this);
		}

		/// <summary>
		/// Fields set by InitializeAsync are null-checked because Dispose can run when
		/// initialization never started or stopped partway.
		/// </summary>
		public override void Dispose()
		{
			_logger.Info($"Dispose {nameof(SymbolOverviewViewModel)}. HashCode: {GetHashCode()}");
			if (_symbolContextWatcher != null)
			{
				_symbolContextWatcher.ItemNotFound -= OnSymbolNotFound;
				_symbolContextWatcher.Dispose();
			}

			SymbolContext?.Dispose();
			_tabletFullScreenChartContext.SymbolChanged -= OnGlobalContextSymbolChanged;
			SymbolStatusMessageViewModel?.Dispose();
			SymbolSelectorViewModel?.Dispose();
			_symbolOverviewTabsProvider?.Dispose();
			PluginButtonsControl?.Dispose();
			Alerts.Dispose();
			
			base.Dispose();
		}
	}
}
