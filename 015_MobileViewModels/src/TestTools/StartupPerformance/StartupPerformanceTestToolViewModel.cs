/*
 * Hosts the startup performance test tool as a tabbed page. Initialization first waits for the
 * startup log service to be ready. It then builds the four measure tabs and the full-log tab,
 * initializes each one, registers them with the active-tab registry and adds them to the page.
 * Finally it runs the base initialization and selects the first tab. The measure tabs are ordered
 * by total elapsed time, longest first, and Full Log always comes last. Dispose unregisters and
 * disposes the tabs only if initialization got far enough to create them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain;
using Mobile.Domain.Application;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Extensions;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation.Registry;
using Mobile.ViewModels.TestTools.StartupPerformance.Tabs.BootstrapEvents;
using Mobile.ViewModels.TestTools.StartupPerformance.Tabs.CriticalEvents;
using Mobile.ViewModels.TestTools.StartupPerformance.Tabs.FullLog;
using Mobile.ViewModels.TestTools.StartupPerformance.Tabs.Hotspots;
using Mobile.ViewModels.TestTools.StartupPerformance.Tabs.UIEvents;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.TestTools.StartupPerformance
{
	[Export(typeof(StartupPerformanceTestToolViewModel))]
	public class StartupPerformanceTestToolViewModel : TabbedPageViewModel<TabbedViewModelInitParameters<StartupPerformanceTabs>, StartupPerformanceTabs>, IStartupPerformanceTestToolViewModel
	{
		private readonly IActiveTabViewModelRegistry _activeTabViewModelRegistry;
		private readonly Func<IStartupPerformanceTestToolBootstrapEventsTabViewModel> _bootstrapEventsTabViewModelFactory;
		private readonly Func<IStartupPerformanceTestToolCriticalEventsTabViewModel> _criticalEventsTabViewModelFactory;
		private readonly Func<IStartupPerformanceTestToolFullLogTabViewModel> _fullLogTabViewModelFactory;
		private readonly Func<IStartupPerformanceTestToolHotspotEventsTabViewModel> _hotspotEventsTabViewModelFactory;
		private readonly IStartupPerformanceLogService _startupPerformanceLogService;
		private readonly Func<IStartupPerformanceTestToolUIEventsTabViewModel> _uiEventsTabViewModelFactory;

		/// <summary>
		/// Null until InitializeAsync builds it, which is why Dispose checks it first.
		/// </summary>
		private IStartupPerformanceTabViewModel[] _allTabViewModels;

		public StartupPerformanceTestToolViewModel(
			[NotNull] IMainThreadDispatcher mainThreadDispatcher,
			[NotNull] IPrivateCancellationTokenFactory privateCancellationTokenFactory,
			[NotNull] IStartupPerformanceLogService startupPerformanceLogService,
			[NotNull] Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
			[NotNull] IScreenAnalyticService screenAnalyticService,
			[NotNull] Func<IStartupPerformanceTestToolCriticalEventsTabViewModel> criticalEventsTabViewModelFactory,
			[NotNull] Func<IStartupPerformanceTestToolUIEventsTabViewModel> uiEventsTabViewModelFactory,
			[NotNull] Func<IStartupPerformanceTestToolHotspotEventsTabViewModel> hotspotEventsTabViewModelFactory,
			[NotNull] Func<IStartupPerformanceTestToolBootstrapEventsTabViewModel> bootstrapEventsTabViewModelFactory,
			[NotNull] Func<IStartupPerformanceTestToolFullLogTabViewModel> fullLogTabViewModelFactory,
			[NotNull] IActiveTabViewModelRegistry activeTabViewModelRegistry,
			[NotNull] ICurrentCultureService currentCultureService,
			[NotNull] IValidationAdapterFactory validationAdapterFactory)
			: base(mainThreadDispatcher, privateCancellationTokenFactory, fluidOnBoardingRibbonViewModelFactory, screenAnalyticService, currentCultureService,
			       validationAdapterFactory)
		{
			_startupPerformanceLogService = startupPerformanceLogService;
			_criticalEventsTabViewModelFactory = criticalEventsTabViewModelFactory;
			_uiEventsTabViewModelFactory = uiEventsTabViewModelFactory;
			_hotspotEventsTabViewModelFactory = hotspotEventsTabViewModelFactory;
			_bootstrapEventsTabViewModelFactory = bootstrapEventsTabViewModelFactory;
			_fullLogTabViewModelFactory = fullLogTabViewModelFactory;
			_activeTabViewModelRegistry = activeTabViewModelRegistry;

			// Maps each tab kind to the interface its view model implements. InitializeAsync
			// searches this map to turn the first tab's concrete type back into a tab kind.
			TabKindToViewModelTypeDictionary = new Dictionary<StartupPerformanceTabs, Type>
			{
				[StartupPerformanceTabs.FullLog] = typeof(IStartupPerformanceTestToolFullLogTabViewModel),
				[StartupPerformanceTabs.CriticalEvents] = typeof(IStartupPerformanceTestToolCriticalEventsTabViewModel),
				[StartupPerformanceTabs.Hotspots] = typeof(IStartupPerformanceTestToolHotspotEventsTabViewModel),
				[StartupPerformanceTabs.UIEvents] = typeof(IStartupPerformanceTestToolUIEventsTabViewModel),
				[StartupPerformanceTabs.BootstrapEvents] = typeof(IStartupPerformanceTestToolBootstrapEventsTabViewModel)
			};
		}

		protected override Dictionary<StartupPerformanceTabs, Type> TabKindToViewModelTypeDictionary { get; }

		public override string AnalyticScreenId => "StartupPerformanceTestTool";

		public override string Title => "Startup Performance";

		protected override async Task InitializeAsync(TabbedViewModelInitParameters<StartupPerformanceTabs> parameters,
		                                              IPublicCancellationToken cancellationToken)
		{
			// The tab constructors read event collections and the full report from the log
			// service, so the service must be ready before any factory is called.
			await _startupPerformanceLogService.ReadyAsync(cancellationToken);
			var criticalEventsTabViewModel = _criticalEventsTabViewModelFactory();
			var bootstrapEventsTabViewModel = _bootstrapEventsTabViewModelFactory();
			var uiEventsTabViewModel = _uiEventsTabViewModelFactory();
			var hotspotEventsTabViewModel = _hotspotEventsTabViewModelFactory();
			// The four measure tabs are sorted by summed elapsed seconds, descending. For example,
			// Critical 1.2 s, Bootstrap 3.0 s, UI 0.4 s and Hotspots 2.1 s are ordered Bootstrap,
			// Hotspots, Critical, UI, and Full Log is appended after them. OrderByDescending is
			// stable, so tied tabs keep the order listed here.
			_allTabViewModels = new IStartupPerformanceTestToolTabViewModel[]
			                    {
				                    criticalEventsTabViewModel,
				                    bootstrapEventsTabViewModel,
				                    uiEventsTabViewModel,
				                    hotspotEventsTabViewModel
			                    }.OrderByDescending((model) => model.TotalElapsedSeconds)
			                     .Cast<IStartupPerformanceTabViewModel>()
			                     .Concat(new[]
			                             {
				                             _fullLogTabViewModelFactory()
			                             }).ToArray();
			// The rows of each tab are built here, before the tabs are registered or added to the
			// page.
			foreach (IStartupPerformanceTabViewModel viewModel in _allTabViewModels)
			{
				viewModel.Initialize();
			}

			// The first element is always the slowest measure tab, because Full Log is only ever
			// appended at the end.
			Type firstViewModelType = _allTabViewModels[0]
				.GetType();
			// Tabs are registered before being added to the page, and Dispose later removes this
			// same array from the registry.
			_activeTabViewModelRegistry.RegisterAll(_allTabViewModels);
			AddTabs(_allTabViewModels);
			await base.InitializeAsync(parameters, cancellationToken);
			// Picks the first map entry whose interface the concrete type implements. If no entry
			// matches, First throws InvalidOperationException.
			StartupPerformanceTabs tabKind = TabKindToViewModelTypeDictionary.First(pair => pair.Value.IsAssignableFrom(firstViewModelType))
			                                                                 .Key;
			SetSelectedTab(tabKind);
		}

		public override void Dispose()
		{
			// If initialization was cancelled or never ran, the array is still null and there is
			// nothing to unregister.
			if (_allTabViewModels != null)
			{
				_activeTabViewModelRegistry.UnregisterAndDisposeAll(_allTabViewModels);
			}

			base.Dispose();
		}
	}
}
