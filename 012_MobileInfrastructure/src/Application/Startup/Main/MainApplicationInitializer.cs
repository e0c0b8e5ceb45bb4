/*
 * Runs application startup in a fixed order on the calling thread. It starts loading persisted
 * data, applies the static instances and culture, wires the server connection, and lets a
 * subclass's startup handler run before services are marked initialized. Most dependencies arrive
 * as Lazy<T>, so a service is created only when a method reads its Value, and the order of those
 * reads is the creation order. Later work comes in two stages, both posted to the main thread
 * dispatcher: before-first-navigation services once the delay-initialization provider is ready,
 * then analytics and other non-important services once the first spot quote has arrived.
 */
using System;
using Core.Tools.Application;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Application.Instrumentation.Performance;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.Monitoring;
using Mobile.Domain.Analytic;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Threading;
using Mobile.Infrastructure.Account;
using Mobile.Infrastructure.Analytic.Monitors;
using Mobile.Infrastructure.Analytic.Monitors.CampaignData;
using Mobile.Infrastructure.Analytic.Monitors.Identification;
using Mobile.Infrastructure.Analytic.Monitors.Trading;
using Mobile.Infrastructure.Analytic.Monitors.TradingAccount;
using Mobile.Infrastructure.Application.ApplicationVersion;
using Mobile.Infrastructure.Application.States;
using Mobile.Infrastructure.Application.Startup.Main.IdleState;
using Mobile.Infrastructure.Bootstrapper;
using Mobile.Infrastructure.Server.Account;
using Mobile.Infrastructure.Server.Managers.ServerStateMachine;
using Mobile.Infrastructure.Server.Symbol.Quotes;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation;
using Mobile.ViewModels.Monitors;
using Mobile.ViewModels.Services;
using Mobile.Domain.CId.Storage;
using Mobile.Domain.Persistence;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Account.TemporaryUnavailable;
using Mobile.Infrastructure.CId;
using Mobile.Infrastructure.Instrumentation;
using Mobile.Infrastructure.Localization;
using Mobile.Infrastructure.Persistence;
using Mobile.Infrastructure.Persistence.PersistenceService;

namespace Mobile.Infrastructure.Application.Startup.Main
{
    /// <summary>
    /// Subclasses must supply InvokeStartupHandler and may override the three virtual hooks. The
    /// base calls them at fixed points in BeginInitializeAsync and InitializeConnection, so
    /// overrides run in that sequence.
    /// </summary>
    public abstract class MainApplicationInitializer : IMainApplicationInitializer
    {
        #region Logger

        /// <summary>
        /// One logger serves the base and every subclass, registered under a fixed name rather than
        /// the runtime type.
        /// </summary>
        protected static readonly ILogger Logger = LoggerFactory.GetClassLogger("MainApplicationInitializer");

        #endregion

        /// <summary>
        /// Each Lazy field defers creating its service until its Value is first read. Lazy&lt;T&gt;
        /// then returns that same instance on later reads, so reading Value in two different stages
        /// does not create a second one.
        /// </summary>
        private readonly Lazy<IAnalyticIdentificationMonitor> _analyticIdentificationMonitorLazy;
        private readonly Lazy<IAnalyticServiceDeviceTokenSender> _analyticServiceDeviceTokenSenderLazy;

        private readonly Lazy<IAnalyticService> _analyticServiceLazy;
        private readonly Lazy<IAppServicesInitializedTaskProvider> _appServicesInitializedTaskProviderLazy;
        private readonly Lazy<IAttributionSystemsAnalyticMonitor> _attributionSystemsAnalyticMonitorLazy;
        private readonly Lazy<IAuthTokenPersistenceMonitor> _authTokenPersistenceMonitorLazy;
        private readonly Lazy<IAutoLogoutLogService> _autoLogoutLogServiceLazy;
        private readonly Lazy<IAutomaticRedirector> _automaticRedirectorLazy;
        private readonly Lazy<IBalanceSyncService> _balanceSyncServiceLazy;
        private readonly Lazy<ICidPreferredLanguageSaveService> _cidPreferredLanguageSaveServiceLazy;

        private readonly Lazy<ICleanupFileCachesAfterInstallService> _cleanupFileCachesAfterInstallServiceLazy;
        private readonly Lazy<ICurrentCultureServiceInitializer> _currentCultureServiceInitializerLazy;
        private readonly Lazy<ICurrentCultureService> _currentCultureServiceLazy;
        private readonly Lazy<IDelayInitializationServiceProvider> _delayInitializationServiceProviderLazy;
        private readonly Lazy<IDesiredAccountStorage> _desiredAccountStorageLazy;
        private readonly Lazy<IFirebaseReferralLinkMonitor> _firebaseReferralLinkMonitorLazy;
        private readonly Lazy<IGetChartSettingsMonitor> _getChartSettingsMonitorLazy;

        private readonly Lazy<GuiSettingsLoadingFailedNotificator> _guiSettingsLoadingFailedNotificatorLazy;

        private readonly Lazy<IMainApplicationIdleStateInitializer> _mainApplicationIdleStateInitializerLazy;
        private readonly Lazy<MainApplicationInitializedSignalService> _mainApplicationInitializedSignalServiceLazy;
        /// <summary>
        /// The main thread dispatcher is injected directly, not lazily, because both delayed stages
        /// post their work through it.
        /// </summary>
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly Lazy<MainThreadDispatcherEventsLogCounter> _mainThreadDispatcherEventsLogCounterLazy;
        private readonly Lazy<IMinimumLogLevelInitializationService> _minimumLogLevelInitializationServiceLazy;
        private readonly Lazy<IMobileCommandDispatcherFactory> _mobileCommandDispatcherFactoryLazy;

        private readonly Lazy<IMobileLocalizationService> _mobileLocalizationServiceLazy;

        private readonly Lazy<INotifyPropertyChangedRaiseStrategy> _notifyPropertyChangedRaiseStrategyLazy;
        private readonly Lazy<IPersistenceServiceEnabledDaemon> _persistenceServiceEnabledDaemonLazy;
        private readonly Lazy<IPersistenceService> _persistenceServiceLazy;

        private readonly Lazy<IServerConnectionStateMachine> _serverConnectionStateMachineLazy;
        private readonly Lazy<IShowBrokerIsSuspendedNotificationMonitor> _showBrokerIsSuspendedNotificationMonitorLazy;
        private readonly Lazy<ISpotQuoteReceiveClient> _spotQuoteReceiveClientLazy;
        private readonly Lazy<ITemporaryUnavailableAccountsMonitor> _temporaryUnavailableAccountsMonitorLazy;
        private readonly Lazy<ITraderAccountsCacheManager> _traderAccountsCacheManagerLazy;
        private readonly Lazy<ITradingAccountCreatedAnalyticMonitor> _tradingAccountCreatedAnalyticMonitorLazy;

        private readonly Lazy<ITradingAnalyticMonitor> _tradingAnalyticMonitorLazy;
        private readonly IUIThreadDispatcher _uiThreadDispatcher;
        private readonly Lazy<UIThreadDispatcherEventsLogCounter> _uiThreadDispatcherEventsLogCounterLazy;

        private readonly Lazy<IUpdateAvailableMonitor> _updateAvailableServiceLazy;
        private readonly Lazy<IUtmParametersAnalyticsSender> _utmParametersAnalyticsSenderLazy;
        /// <summary>
        /// Exposed to subclasses; the base class itself does not read it.
        /// </summary>
        protected readonly IBuildConfiguration BuildConfiguration;
        /// <summary>
        /// Set once by StartDelayInitialization. Both the immediate call in InitializeConnection
        /// and later Ready events lead there, and this flag keeps the delayed stage from running
        /// twice.
        /// </summary>
        private bool _isDelayedInitializationStarted;
        /// <summary>
        /// These plain fields receive the resolved Lazy values, so this initializer keeps a
        /// reference to each created service for as long as it lives.
        /// </summary>
        private IUtmParametersAnalyticsSender _utmParametersAnalyticsSender;
        private IAnalyticIdentificationMonitor _analyticIdentificationMonitor;
        private IAnalyticServiceDeviceTokenSender _analyticServiceDeviceTokenSender;
        private ITradingAccountCreatedAnalyticMonitor _tradingAccountCreatedAnalyticMonitor;
        private ITradingAnalyticMonitor _tradingAnalyticMonitor;
        private IAttributionSystemsAnalyticMonitor _attributionSystemsAnalyticMonitor;
        private MainThreadDispatcherEventsLogCounter _mainThreadDispatcherEventsLogCounter;
        private ICidPreferredLanguageSaveService _cidPreferredLanguageSaveService;
        private UIThreadDispatcherEventsLogCounter _uiThreadDispatcherEventsLogCounter;
        private ICleanupFileCachesAfterInstallService _cleanupFileCachesAfterInstallService;
        private IShowBrokerIsSuspendedNotificationMonitor _showBrokerIsSuspendedNotificationMonitor;
        private GuiSettingsLoadingFailedNotificator _guiSettingsLoadingFailedNotificator;
        private IMinimumLogLevelInitializationService _minimumLogLevelInitializationService;

        private IAuthTokenPersistenceMonitor _authTokenPersistenceMonitor;
        private ITemporaryUnavailableAccountsMonitor _temporaryUnavailableAccountsMonitor;
        private IFirebaseReferralLinkMonitor _firebaseReferralLinkMonitor;
        private IAutomaticRedirector _automaticRedirector;
        private IBalanceSyncService _balanceSyncService;
        private IUpdateAvailableMonitor _updateAvailableService;
        private IServerConnectionStateMachine _serverConnectionStateMachine;
        private ITraderAccountsCacheManager _traderAccountsCacheManager;
        private IDesiredAccountStorage _desiredAccountStorage;
        private IDelayInitializationServiceProvider _delayInitializationServiceProvider;
        private ISpotQuoteReceiveClient _spotQuoteReceiveClient;
        private IPersistenceServiceEnabledDaemon _persistenceServiceEnabledDaemon;
        private IAutoLogoutLogService _autoLogoutLogService;
        private IGetChartSettingsMonitor _getChartSettingsMonitor;

        /// <summary>
        /// Only stores the arguments. Apart from the log line nothing is resolved here, so no
        /// service behind a Lazy is created until BeginInitializeAsync reads it.
        /// </summary>
        protected MainApplicationInitializer(
            IBuildConfiguration buildConfiguration,
            IMainThreadDispatcher mainThreadDispatcher,
            IUIThreadDispatcher uiThreadDispatcher,
            Lazy<IPersistenceService> persistenceServiceLazy,
            Lazy<IMainApplicationIdleStateInitializer> mainApplicationIdleStateInitializerLazy,
            Lazy<IAnalyticService> analyticServiceLazy,
            Lazy<IUtmParametersAnalyticsSender> utmParametersAnalyticsSenderLazy,
            Lazy<IAnalyticIdentificationMonitor> analyticIdentificationMonitorLazy,
            Lazy<MainApplicationInitializedSignalService> mainApplicationInitializedSignalServiceLazy,
            Lazy<IAnalyticServiceDeviceTokenSender> analyticServiceDeviceTokenSenderLazy,
            Lazy<ITradingAccountCreatedAnalyticMonitor> tradingAccountCreatedAnalyticMonitorLazy,
            Lazy<ITradingAnalyticMonitor> tradingAnalyticMonitorLazy,
            Lazy<IAttributionSystemsAnalyticMonitor> attributionSystemsAnalyticMonitorLazy,
            Lazy<IMobileLocalizationService> mobileLocalizationServiceLazy,
            Lazy<ICurrentCultureServiceInitializer> currentCultureServiceInitializerLazy,
            Lazy<ICurrentCultureService> currentCultureServiceLazy,
            Lazy<INotifyPropertyChangedRaiseStrategy> notifyPropertyChangedRaiseStrategyLazy,
            Lazy<IMobileCommandDispatcherFactory> mobileCommandDispatcherFactoryLazy,
            Lazy<MainThreadDispatcherEventsLogCounter> mainThreadDispatcherEventsLogCounterLazy,
            Lazy<ICidPreferredLanguageSaveService> cidPreferredLanguageSaveServiceLazy,
            Lazy<UIThreadDispatcherEventsLogCounter> uiThreadDispatcherEventsLogCounterLazy,
            Lazy<ICleanupFileCachesAfterInstallService> cleanupFileCachesAfterInstallServiceLazy,
            Lazy<IShowBrokerIsSuspendedNotificationMonitor> showBrokerIsSuspendedNotificationMonitorLazy,
            Lazy<GuiSettingsLoadingFailedNotificator> guiSettingsLoadingFailedNotificatorLazy,
            Lazy<IMinimumLogLevelInitializationService> minimumLogLevelInitializationServiceLazy,
            Lazy<IAuthTokenPersistenceMonitor> authTokenPersistenceMonitorLazy,
            Lazy<IAutoLogoutLogService> autoLogoutLogServiceLazy,
            Lazy<ITemporaryUnavailableAccountsMonitor> temporaryUnavailableAccountsMonitorLazy,
            Lazy<IFirebaseReferralLinkMonitor> firebaseReferralLinkMonitorLazy,
            Lazy<IAutomaticRedirector> automaticRedirectorLazy,
            Lazy<IAppServicesInitializedTaskProvider> appServicesInitializedTaskProviderLazy,
            Lazy<IBalanceSyncService> balanceSyncServiceLazy,
            Lazy<IUpdateAvailableMonitor> updateAvailableServiceLazy,
            Lazy<IServerConnectionStateMachine> serverConnectionStateMachineLazy,
            Lazy<ITraderAccountsCacheManager> traderAccountsCacheManagerLazy,
            Lazy<IDesiredAccountStorage> desiredAccountStorageLazy,
            Lazy<IDelayInitializationServiceProvider> delayInitializationServiceProviderLazy,
            Lazy<ISpotQuoteReceiveClient> spotQuoteReceiveClientLazy,
            Lazy<IPersistenceServiceEnabledDaemon> persistenceServiceEnabledDaemonLazy,
            Lazy<IGetChartSettingsMonitor> getChartSettingsMonitorLazy)
        {
            Logger.Info("ctor");
            BuildConfiguration = buildConfiguration;

            _mainThreadDispatcher = mainThreadDispatcher;
            _uiThreadDispatcher = uiThreadDispatcher;

            _persistenceServiceLazy = persistenceServiceLazy;
            _mainApplicationIdleStateInitializerLazy = mainApplicationIdleStateInitializerLazy;

            _analyticServiceLazy = analyticServiceLazy;
            _utmParametersAnalyticsSenderLazy = utmParametersAnalyticsSenderLazy;
            _analyticIdentificationMonitorLazy = analyticIdentificationMonitorLazy;
            _mainApplicationInitializedSignalServiceLazy = mainApplicationInitializedSignalServiceLazy;
            _analyticServiceDeviceTokenSenderLazy = analyticServiceDeviceTokenSenderLazy;

            _tradingAccountCreatedAnalyticMonitorLazy = tradingAccountCreatedAnalyticMonitorLazy;
            _tradingAnalyticMonitorLazy = tradingAnalyticMonitorLazy;
            _attributionSystemsAnalyticMonitorLazy = attributionSystemsAnalyticMonitorLazy;

            _mobileLocalizationServiceLazy = mobileLocalizationServiceLazy;

            _currentCultureServiceInitializerLazy = currentCultureServiceInitializerLazy;
            _currentCultureServiceLazy = currentCultureServiceLazy;

            _notifyPropertyChangedRaiseStrategyLazy = notifyPropertyChangedRaiseStrategyLazy;
            _mobileCommandDispatcherFactoryLazy = mobileCommandDispatcherFactoryLazy;

            _mainThreadDispatcherEventsLogCounterLazy = mainThreadDispatcherEventsLogCounterLazy;

            _cidPreferredLanguageSaveServiceLazy = cidPreferredLanguageSaveServiceLazy;

            _uiThreadDispatcherEventsLogCounterLazy = uiThreadDispatcherEventsLogCounterLazy;

            _cleanupFileCachesAfterInstallServiceLazy = cleanupFileCachesAfterInstallServiceLazy;

            _showBrokerIsSuspendedNotificationMonitorLazy = showBrokerIsSuspendedNotificationMonitorLazy;

            _guiSettingsLoadingFailedNotificatorLazy = guiSettingsLoadingFailedNotificatorLazy;

            _minimumLogLevelInitializationServiceLazy = minimumLogLevelInitializationServiceLazy;

            _authTokenPersistenceMonitorLazy = authTokenPersistenceMonitorLazy;

            _autoLogoutLogServiceLazy = autoLogoutLogServiceLazy;

            _temporaryUnavailableAccountsMonitorLazy = temporaryUnavailableAccountsMonitorLazy;

            _firebaseReferralLinkMonitorLazy = firebaseReferralLinkMonitorLazy;

            _automaticRedirectorLazy = automaticRedirectorLazy;

            _appServicesInitializedTaskProviderLazy = appServicesInitializedTaskProviderLazy;

            _balanceSyncServiceLazy = balanceSyncServiceLazy;

            _updateAvailableServiceLazy = updateAvailableServiceLazy;
            _serverConnectionStateMachineLazy = serverConnectionStateMachineLazy;
            _traderAccountsCacheManagerLazy = traderAccountsCacheManagerLazy;
            _desiredAccountStorageLazy = desiredAccountStorageLazy;
            _spotQuoteReceiveClientLazy = spotQuoteReceiveClientLazy;
            _persistenceServiceEnabledDaemonLazy = persistenceServiceEnabledDaemonLazy;
            _delayInitializationServiceProviderLazy = delayInitializationServiceProviderLazy;
            _getChartSettingsMonitorLazy = getChartSettingsMonitorLazy;
        }

        /// <summary>
        /// Runs synchronously on the caller's thread despite its name. The asynchronous parts are
        /// the persistence load it starts and the work later posted to the main thread dispatcher.
        /// Each step is timed through MeasuredInvoke at Important level. Order matters: static
        /// instances and culture are set before the app services initializer starts and before the
        /// connection is wired, and ServicesInitializedStatus is marked only after the subclass
        /// startup handler returns.
        /// </summary>
        public void BeginInitializeAsync()
        {
            // Starts the persistence load first. The call's result is discarded and not waited on,
            // so later steps do not wait for it.
            MeasuredInvoke(
                InitializePersistenceServiceAsync,
                level: PerformanceEventLevel.Important);

            MeasuredInvoke(
                InitializeImportantServices,
                level: PerformanceEventLevel.Important);

            // Sets the application-wide NotifyPropertyChangedRaiseStrategy and
            // MobileCommandDispatcherFactory instances and the culture, so these are in place
            // before any later step runs.
            MeasuredInvoke(
                InitializeServicesThatMustBeStartedWithHighPriorityBeforeResolverInitialized,
                level: PerformanceEventLevel.Important);

            _appServicesInitializedTaskProviderLazy.Value.StartInitializing();


            MeasuredInvoke(InitializeConnection, level: PerformanceEventLevel.Important);

            // Reading Value is what creates the daemon. This happens after the connection state
            // machine has been restarted.
            _persistenceServiceEnabledDaemon = _persistenceServiceEnabledDaemonLazy.Value;

            MeasuredInvoke(
                InvokeStartupHandler,
                level: PerformanceEventLevel.Important);

            // Marked only after the subclass startup handler has returned, so the handler's
            // synchronous work is done by the time this status is set.
            ServicesInitializedStatus.MarkAsInitialized();

            // ScheduleInit is called here and again in StartInitializationNotImportantServices
            // once the first quote arrives.
            _mainApplicationIdleStateInitializerLazy.Value.ScheduleInit();

            // Last step; the signal is set after every step above has run.
            _mainApplicationInitializedSignalServiceLazy.Value.SetSystemInitialized();
        }

        /// <summary>
        /// Subclass hook that runs after the connection is wired and before services are marked
        /// initialized. It runs synchronously inside a measured call.
        /// </summary>
        protected abstract void InvokeStartupHandler();

        /// <summary>
        ///     Precious services must be initialized first before navigate user to start page
        /// </summary>
        protected virtual void InitializeImportantServices()
        {
        }

        /// <summary>
        /// Resolves account storage and the connection state machine first. It then wires delayed
        /// initialization and runs the connection-dependent hook, and only then calls Restart. The
        /// trader accounts cache and the temporary-unavailable monitor are created after the
        /// restart. Each Lazy read creates its service at that point, so moving a line changes
        /// creation order.
        /// </summary>
        private void InitializeConnection()
        {
            // The paired log lines bracket each resolve, so a slow or throwing construction shows
            // up in the log between them.
            Logger.Info("Start resolve _desiredAccountStorage");
            _desiredAccountStorage = _desiredAccountStorageLazy.Value;
            Logger.Info("_desiredAccountStorage resolved");

            Logger.Info("Start resolve _serverConnectionStateMachine");
            _serverConnectionStateMachine = _serverConnectionStateMachineLazy.Value;
            Logger.Info("_serverConnectionStateMachine resolved");

            _delayInitializationServiceProvider = _delayInitializationServiceProviderLazy.Value;
            // Subscribe before the immediate check so a Ready raised between the two is not
            // missed. The direct call covers a provider that is already ready, and the flag in
            // StartDelayInitialization stops a double start.
            _delayInitializationServiceProvider.Ready += OnDelayedInitializationReadyChanged;

            OnDelayedInitializationReadyChanged();

            // Hook for subclasses. It runs before Restart, so overrides find the state machine
            // resolved but not yet restarted.
            InitializeImportantConnectionDependentServices();

            _serverConnectionStateMachine.Restart();

            _traderAccountsCacheManager = _traderAccountsCacheManagerLazy.Value;

            _temporaryUnavailableAccountsMonitor = _temporaryUnavailableAccountsMonitorLazy.Value;
        }

        /// <summary>
        ///     Precious services that depend on connection status must be initialized after connection started
        /// </summary>
        protected virtual void InitializeImportantConnectionDependentServices()
        {
        }

        /// <summary>
        /// Called directly once and then on each Ready event. When IsReady is false it only logs
        /// and keeps the subscription, so a later event can still start the delayed stage.
        /// </summary>
        private void OnDelayedInitializationReadyChanged()
        {
            Logger.Info($"{nameof(OnDelayedInitializationReadyChanged)} IsReady: {_delayInitializationServiceProvider.IsReady}");

            if(_delayInitializationServiceProvider.IsReady)
            {
                StartDelayInitialization();
            }
        }

        /// <summary>
        /// Runs at most once; the second and later calls return at the flag. It removes the Ready
        /// subscription, routes the non-important stage through the first quote, and posts the
        /// before-first-navigation services to the main thread dispatcher. If the first quote has
        /// already arrived, OnQuoteReceived is called right away, so its dispatcher post is queued
        /// before the one at the end of this method.
        /// </summary>
        private void StartDelayInitialization()
        {
            Logger.Info($"{nameof(StartDelayInitialization)} _isDelayedInitializationStarted: {_isDelayedInitializationStarted}");

            if(_isDelayedInitializationStarted)
            {
                return;
            }

            // The handler is removed and the flag set before any other work, so a reentrant Ready
            // during the steps below returns early.
            _delayInitializationServiceProvider.Ready -= OnDelayedInitializationReadyChanged;

            _isDelayedInitializationStarted = true;

            if(!_spotQuoteReceiveClientLazy.Value.WasFirstQuoteReceived)
            {
                _spotQuoteReceiveClientLazy.Value.QuoteReceived += OnQuoteReceived;
            }
            else
            {
                // Null is passed because OnQuoteReceived does not read its argument; it only
                // checks WasFirstQuoteReceived.
                OnQuoteReceived(null);
            }

            // Posted rather than run inline, so this method returns to its caller without building
            // these services.
            _mainThreadDispatcher.ExecuteAsync(delegate
            {
                MeasuredInvoke(
                    InitializeServicesTheMustBeStartedWithHighPriorityBeforeFirstNavigation,
                    level: PerformanceEventLevel.Important);
            }, "StartDelayInitialization");
        }

        /// <summary>
        /// Handles both the direct call and QuoteReceived events. While WasFirstQuoteReceived is
        /// still false it returns and keeps its subscription. Once it is true it unsubscribes, so
        /// later quotes do not trigger it, and posts the non-important stage to the main thread
        /// dispatcher. The spotQuote argument is never read.
        /// </summary>
        private void OnQuoteReceived(ISpotQuote spotQuote)
        {
            if(!_spotQuoteReceiveClientLazy.Value.WasFirstQuoteReceived)
            {
                return;
            }

            Logger.Info("OnQuoteReceived");
            _spotQuoteReceiveClientLazy.Value.QuoteReceived -= OnQuoteReceived;
            _mainThreadDispatcher.ExecuteAsync(delegate
            {
                MeasuredInvoke(
                    StartInitializationNotImportantServices,
                    level: PerformanceEventLevel.Important);
            }, "StartDelayInitialization");
        }

        /// <summary>
        /// Runs on the main thread dispatcher after the first quote. InitializeAnalyticsPostponed
        /// only posts another job, so the analytics services are created after this method's other
        /// resolves, not before them.
        /// </summary>
        private void StartInitializationNotImportantServices()
        {
            Logger.Info("StartInitializationNotImportantServices");
            InitializeAnalyticsPostponed();
            _balanceSyncService = _balanceSyncServiceLazy.Value;
            _mainApplicationIdleStateInitializerLazy.Value.ScheduleInit();
            _getChartSettingsMonitor = _getChartSettingsMonitorLazy.Value;

            Logger.Info("Finish StartInitializationNotImportantServices");
        }

        /// <summary>
        /// Posts its work to the main thread dispatcher again and times the whole block under one
        /// name with Measure. The analytic service's Initialize is called before any monitor or
        /// sender is resolved, so those are created after it is initialized.
        /// </summary>
        private void InitializeAnalyticsPostponed()
        {
            _mainThreadDispatcher.ExecuteAsync(delegate
            {
                using(Measure("InitializeAnalyticsPostponed"))
                {
                    _analyticServiceLazy.Value.Initialize();

                    _utmParametersAnalyticsSender = _utmParametersAnalyticsSenderLazy.Value;

                    _analyticIdentificationMonitor = _analyticIdentificationMonitorLazy.Value;

                    _analyticServiceDeviceTokenSender = _analyticServiceDeviceTokenSenderLazy.Value;

                    _tradingAccountCreatedAnalyticMonitor = _tradingAccountCreatedAnalyticMonitorLazy.Value;

                    _tradingAnalyticMonitor = _tradingAnalyticMonitorLazy.Value;

                    _attributionSystemsAnalyticMonitor = _attributionSystemsAnalyticMonitorLazy.Value;
                }
            }, "MainApplicationInitializer.InitializeAnalyticsPostponed");
        }

        /// <summary>
        ///     Interface or other services that MUST BE created with HIGH priority before IResolverInitializer initialized
        /// </summary>
        protected virtual void InitializeServicesThatMustBeStartedWithHighPriorityBeforeResolverInitialized()
        {
            Logger.Info("InitializeServicesThatMustBeStartedWithHighPriorityBeforeResolverInitialized");

            //Stick property raiser application wide
            NotifyPropertyChangedRaiseStrategy.SetInstance(_notifyPropertyChangedRaiseStrategyLazy.Value);

            // Like the line above, sets a static instance shared by the whole application rather
            // than a field of this class.
            MobileCommandDispatcherFactory.SetInstance(_mobileCommandDispatcherFactoryLazy.Value);

            // Keep this order: the localization settings go to all threads first, then the culture
            // service initializer runs, and only after that is the current culture applied.
            _mobileLocalizationServiceLazy.Value.ApplyCultureSettingsToAllThreads();
            _currentCultureServiceInitializerLazy.Value.Initialize();
            _currentCultureServiceLazy.Value.ApplyCurrentCulture();

            _cidPreferredLanguageSaveService = _cidPreferredLanguageSaveServiceLazy.Value;
            _showBrokerIsSuspendedNotificationMonitor = _showBrokerIsSuspendedNotificationMonitorLazy.Value;

            // Dispatcher event counters are created only when
            // DispatcherPerformanceCountersSettings.IsEnabled. The UI thread counter also needs
            // DroidMainThreadFeature.IsOn, so with that feature off only the main thread counter
            // exists.
            if(DispatcherPerformanceCountersSettings.IsEnabled)
            {
                _mainThreadDispatcherEventsLogCounter = _mainThreadDispatcherEventsLogCounterLazy.Value;

                if(DroidMainThreadFeature.IsOn)
                {
                    _uiThreadDispatcherEventsLogCounter = _uiThreadDispatcherEventsLogCounterLazy.Value;
                }
            }
        }

        /// <summary>
        ///     Services to be initialized before first navigation
        /// </summary>
        protected virtual void InitializeServicesTheMustBeStartedWithHighPriorityBeforeFirstNavigation()
        {
            // Posted to the main thread dispatcher by StartDelayInitialization once the
            // delay-initialization provider is ready. An override that does not call base skips
            // every resolve below.
            Logger.Info("InitializeServicesTheMustBeStartedWithHighPriorityBeforeFirstNavigation");
            _cleanupFileCachesAfterInstallService = _cleanupFileCachesAfterInstallServiceLazy.Value;
            _guiSettingsLoadingFailedNotificator = _guiSettingsLoadingFailedNotificatorLazy.Value;
            _minimumLogLevelInitializationService = _minimumLogLevelInitializationServiceLazy.Value;
            // Initialize is called explicitly right after the service is resolved; the other
            // services here are only created.
            _minimumLogLevelInitializationService.Initialize();

            _authTokenPersistenceMonitor = _authTokenPersistenceMonitorLazy.Value;
            _autoLogoutLogService = _autoLogoutLogServiceLazy.Value;
            _firebaseReferralLinkMonitor = _firebaseReferralLinkMonitorLazy.Value;
            _automaticRedirector = _automaticRedirectorLazy.Value;
            _updateAvailableService = _updateAvailableServiceLazy.Value;

            // StartDelayInitialization already created this client through the same Lazy, so this
            // line stores that existing instance.
            _spotQuoteReceiveClient = _spotQuoteReceiveClientLazy.Value;

            // Timed with no name, at the default Important level.
            MeasuredInvoke(() =>
            {
                CommonInfrastructureServices.ScreenAnalyticService.Initialize();
            });

            Logger.Info("All services initialized");
        }

        private void InitializePersistenceServiceAsync()
        {
            _persistenceServiceLazy.Value.LoadAsync();
        }

        /// <summary>
        /// Runs the action through the shared StartupPerformanceService measurement. Every call in
        /// this class uses level Important, passed explicitly or by default, and none passes a
        /// name.
        /// </summary>
        private static void MeasuredInvoke(Action action, string name = null, PerformanceEventLevel level = PerformanceEventLevel.Important)
        {
            StartupPerformanceService.Instance.Measure(action, name, level);
        }

        /// <summary>
        /// Returns a measurement scope. InitializeAnalyticsPostponed disposes it at the end of its
        /// using block, which bounds the measured work.
        /// </summary>
        private static IDisposable Measure(string name, PerformanceEventLevel level = PerformanceEventLevel.Important)
        {
            return StartupPerformanceService.Instance.Measure(name, level);
        }
    }
}
