/*
 * Extends the shared main-application initializer with this app's services, adding to two of its
 * startup phases and deciding how the startup handler is invoked. Every dependency arrives as a
 * Lazy, so constructing the initializer creates none of them; a service is created only when a
 * phase reads its Value. Most dependencies go straight to the base class, and only those this
 * class reads itself are kept in fields. Each overridden phase runs the base phase first and adds
 * its own services afterwards.
 */
using System;
using Core.Tools.Application;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.Monitoring;
using Mobile.Domain.Analytic;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Account.TemporaryUnavailable;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.CId.Storage;
using Mobile.Domain.Localization;
using Mobile.Domain.Persistence;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Infrastructure.Account;
using Mobile.Infrastructure.Analytic.Monitors;
using Mobile.Infrastructure.Analytic.Monitors.CampaignData;
using Mobile.Infrastructure.Analytic.Monitors.Identification;
using Mobile.Infrastructure.Analytic.Monitors.Trading;
using Mobile.Infrastructure.Analytic.Monitors.TradingAccount;
using Mobile.Infrastructure.Application;
using Mobile.Infrastructure.Application.ApplicationVersion;
using Mobile.Infrastructure.Application.Startup.Main;
using Mobile.Infrastructure.Application.Startup.Main.IdleState;
using Mobile.Infrastructure.Application.Startup.Main.IndependentSingletons;
using Mobile.Infrastructure.Bootstrapper;
using Mobile.Infrastructure.CId;
using Mobile.Infrastructure.Instrumentation;
using Mobile.Infrastructure.Localization;
using Mobile.Infrastructure.Maintenance;
using Mobile.Infrastructure.Persistence;
using Mobile.Infrastructure.Persistence.PersistenceService;
using Mobile.Infrastructure.Server.Account;
using Mobile.Infrastructure.Server.Managers.ServerStateMachine;
using Mobile.Infrastructure.Server.Symbol.Quotes;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Monitors;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Droid.miriNex.Infrastructure.App;

/// <summary>
/// The app's initializer: its startup handler is started without a link, for the launch that Android makes;
/// a launch with a link is started by MainActivity once the services are initialized. The singletons that
/// need nothing from each other are warmed up in parallel first.
/// </summary>
public sealed class DroidMainApplicationInitializer : MainApplicationInitializer
{
    /// <summary>
    /// Read only in InvokeStartupHandler; every read of Value returns the same handler instance.
    /// </summary>
    private readonly Lazy<IApplicationStartupHandler> _applicationStartupHandlerLazy;
    /// <summary>
    /// Used together in InitializeImportantServices: the factory builds the collection, and the
    /// initializer begins working through it.
    /// </summary>
    private readonly Lazy<IIndependentSingletonsCollectionFactory> _independentSingletonsCollectionFactoryLazy;
    private readonly Lazy<IIndependentSingletonsInitializer> _independentSingletonsInitializerLazy;
    private readonly Lazy<IMaintenanceNavigationAutoStartupService> _maintenanceNavigationAutoStartupServiceLazy;
    private readonly Lazy<IMaintenanceReconnectionService> _maintenanceReconnectionServiceLazy;
    /// <summary>
    /// Assigned only when the build enables maintenance mode; otherwise they stay null and their
    /// Lazies are never read here.
    /// </summary>
    private IMaintenanceNavigationAutoStartupService _maintenanceNavigationAutoStartupService;
    private IMaintenanceReconnectionService _maintenanceReconnectionService;
    private readonly Lazy<Mobile.Infrastructure.Services.PersistenceAutomaticSaveService> _persistenceAutomaticSaveServiceLazy;
    /// <summary>
    /// Assigned in InitializeImportantServices. Like the other non-Lazy fields, it keeps the
    /// resolved service referenced by this single-instance initializer.
    /// </summary>
    private Mobile.Infrastructure.Services.PersistenceAutomaticSaveService _persistenceAutomaticSaveService;
    private readonly Lazy<ILanguageSwitchHandler> _languageSwitchHandlerLazy;
    private ILanguageSwitchHandler _languageSwitchHandler;
    private readonly Lazy<ICurrentAppAutomaticInitializationService> _currentAppAutomaticInitializationServiceLazy;
    /// <summary>
    /// Read right after assignment to start the current app if needed.
    /// </summary>
    private ICurrentAppAutomaticInitializationService _currentAppAutomaticInitializationService;

    /// <summary>
    /// The first five and last three parameters are kept here. Everything from buildConfiguration
    /// to getChartSettingsMonitorLazy goes to the base constructor in the same order, so a new base
    /// dependency must be added to both lists.
    /// </summary>
    public DroidMainApplicationInitializer(
            Lazy<IApplicationStartupHandler> applicationStartupHandlerLazy,
            Lazy<IIndependentSingletonsInitializer> independentSingletonsInitializerLazy,
            Lazy<IIndependentSingletonsCollectionFactory> independentSingletonsCollectionFactoryLazy,
            Lazy<IMaintenanceNavigationAutoStartupService> maintenanceNavigationAutoStartupServiceLazy,
            Lazy<IMaintenanceReconnectionService> maintenanceReconnectionServiceLazy,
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
            Lazy<IGetChartSettingsMonitor> getChartSettingsMonitorLazy,
            Lazy<Mobile.Infrastructure.Services.PersistenceAutomaticSaveService> persistenceAutomaticSaveServiceLazy,
            Lazy<ILanguageSwitchHandler> languageSwitchHandlerLazy,
            Lazy<ICurrentAppAutomaticInitializationService> currentAppAutomaticInitializationServiceLazy)
        : base(
                buildConfiguration,
                mainThreadDispatcher,
                uiThreadDispatcher,
                persistenceServiceLazy,
                mainApplicationIdleStateInitializerLazy,
                analyticServiceLazy,
                utmParametersAnalyticsSenderLazy,
                analyticIdentificationMonitorLazy,
                mainApplicationInitializedSignalServiceLazy,
                analyticServiceDeviceTokenSenderLazy,
                tradingAccountCreatedAnalyticMonitorLazy,
                tradingAnalyticMonitorLazy,
                attributionSystemsAnalyticMonitorLazy,
                mobileLocalizationServiceLazy,
                currentCultureServiceInitializerLazy,
                currentCultureServiceLazy,
                notifyPropertyChangedRaiseStrategyLazy,
                mobileCommandDispatcherFactoryLazy,
                mainThreadDispatcherEventsLogCounterLazy,
                cidPreferredLanguageSaveServiceLazy,
                uiThreadDispatcherEventsLogCounterLazy,
                cleanupFileCachesAfterInstallServiceLazy,
                showBrokerIsSuspendedNotificationMonitorLazy,
                guiSettingsLoadingFailedNotificatorLazy,
                minimumLogLevelInitializationServiceLazy,
                authTokenPersistenceMonitorLazy,
                autoLogoutLogServiceLazy,
                temporaryUnavailableAccountsMonitorLazy,
                firebaseReferralLinkMonitorLazy,
                automaticRedirectorLazy,
                appServicesInitializedTaskProviderLazy,
                balanceSyncServiceLazy,
                updateAvailableServiceLazy,
                serverConnectionStateMachineLazy,
                traderAccountsCacheManagerLazy,
                desiredAccountStorageLazy,
                delayInitializationServiceProviderLazy,
                spotQuoteReceiveClientLazy,
                persistenceServiceEnabledDaemonLazy,
                getChartSettingsMonitorLazy)
    {
        // Only stores the Lazies; reading none of them here keeps construction free of service
        // creation.
        _applicationStartupHandlerLazy = applicationStartupHandlerLazy;
        _independentSingletonsInitializerLazy = independentSingletonsInitializerLazy;
        _independentSingletonsCollectionFactoryLazy = independentSingletonsCollectionFactoryLazy;
        _maintenanceNavigationAutoStartupServiceLazy = maintenanceNavigationAutoStartupServiceLazy;
        _maintenanceReconnectionServiceLazy = maintenanceReconnectionServiceLazy;
        _persistenceAutomaticSaveServiceLazy = persistenceAutomaticSaveServiceLazy;
        _languageSwitchHandlerLazy = languageSwitchHandlerLazy;
        _currentAppAutomaticInitializationServiceLazy = currentAppAutomaticInitializationServiceLazy;
    }

    /// <summary>
    /// With maintenance mode on in this build, the maintenance screen and the reconnection after it follow the
    /// announced maintenance period.
    /// </summary>
    protected override void InitializeServicesTheMustBeStartedWithHighPriorityBeforeFirstNavigation()
    {
        // The base phase runs first, and this override only adds services after it.
        base.InitializeServicesTheMustBeStartedWithHighPriorityBeforeFirstNavigation();
        // A language chosen in the settings re-localizes the shown views (or recreates the activity for another direction).
        _languageSwitchHandler = _languageSwitchHandlerLazy.Value;
        // When maintenance mode is off, neither maintenance Lazy is read, so this class never
        // creates those services.
        if (BuildConfiguration.MaintenanceModeEnabled)
        {
            // The navigation service is resolved before the reconnection service. Each Value read
            // creates the service unless it already exists.
            _maintenanceNavigationAutoStartupService = _maintenanceNavigationAutoStartupServiceLazy.Value;
            _maintenanceReconnectionService = _maintenanceReconnectionServiceLazy.Value;
        }
    }

    /// <summary>
    /// Adds this app's services after the base's important services.
    /// </summary>
    protected override void InitializeImportantServices()
    {
        // Called first, so the base's important services are resolved before the ones below.
        base.InitializeImportantServices();
        // Saves the mementos (the sign-in kept for "keep me logged in" among them) once quotes come, then every minute.
        _persistenceAutomaticSaveService = _persistenceAutomaticSaveServiceLazy.Value;
        // An app's services start when it is first selected (the blotter's daemons with the news feed), before the first navigation.
        _currentAppAutomaticInitializationService = _currentAppAutomaticInitializationServiceLazy.Value;
        // Called right after resolution and before the independent singletons begin, so the
        // current app's start happens within this phase.
        _currentAppAutomaticInitializationService.InitializeCurrentAppIfNeeded();
        // Create builds the collection of singletons that need nothing from each other. The task
        // from BeginInitializationAsync is not awaited, so this method returns while that work may
        // still be running.
        _independentSingletonsInitializerLazy.Value.BeginInitializationAsync(_independentSingletonsCollectionFactoryLazy.Value.Create());
    }

    /// <summary>
    /// Runs when the base reaches the startup step. By then MainActivity may already have started
    /// the handler for a launch with a link.
    /// </summary>
    protected override void InvokeStartupHandler()
    {
        // The IsStarted check makes this a no-op when the handler is already running, so Start
        // runs at most once from here. Both reads of Value act on the same object.
        if (!_applicationStartupHandlerLazy.Value.IsStarted)
        {
            _applicationStartupHandlerLazy.Value.Start(null, null);
        }
    }
}
