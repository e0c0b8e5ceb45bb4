/*
 * Starts connection-dependent services in three stages, each triggered by an outside call:
 * OnBeforeConnectionStarted, OnConnectedToServer and OnConnectedToCid. Every service arrives
 * wrapped in Lazy, so it is not created until its stage reads .Value; the constructor only stores
 * the wrappers. Each stage has its own bool flag, so calling a stage again, for example after a
 * reconnect, does nothing after the first time. Most resolved services are kept in fields, a few
 * are resolved through a discard, and three get an explicit start call: the push bootstrapper, the
 * timezone shift sync and the preferred language loader. The stages do not check one another, so
 * the caller decides their order.
 */
using System;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Storage;
using Mobile.Domain.Connection.Logging;
using Mobile.Infrastructure.Connection;
using Mobile.Infrastructure.Connection.CId;
using Mobile.Infrastructure.Connection.Server;
using Mobile.Infrastructure.Copy.Followers.FundsManagement.EquityStopLoss;
using Mobile.Infrastructure.Network.Ping;
using Mobile.Infrastructure.PromptReview;
using Mobile.Infrastructure.Pushes;
using Mobile.Infrastructure.Server;
using Mobile.Infrastructure.Server.Connection.CId.GuiSettings;
using Mobile.Infrastructure.Server.Managers;
using Mobile.Infrastructure.Server.Managers.CidStateMachine;
using Mobile.Infrastructure.Server.Reconnect;
using Mobile.Infrastructure.Services;
using Mobile.Infrastructure.Services.DeprecatedOsWarning;
using Mobile.Infrastructure.Services.Time;
using Mobile.Infrastructure.Trading;
using Mobile.ViewModels.Accounts.ValueSources;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.Monitors;
using Mobile.ViewModels.Notifications.PopupNotifications;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Vibration;
using Mobile.Domain.Application.Configuration;
using Core.Container;

namespace Mobile.Infrastructure.Application.Startup.Main.ConnectionDependent
{	/// <inheritdoc cref="IConnectionDependentServicesInitializer" />
	[Export(typeof(IConnectionDependentServicesInitializer))]
	public class ConnectionDependentServicesInitializer : IConnectionDependentServicesInitializer
	{	private readonly Lazy<IAutoConnectDaemon> _autoConnectDaemonLazy;
		private readonly Lazy<ICIdAccountRegistrationObserver> _cIdAccountRegistrationObserverLazy;
		private readonly Lazy<ICIdAndServerConnectionsReadyObserver> _cIdAndServerConnectionsReadyObserverLazy;
		private readonly Lazy<ICidConnectionStateMachine> _cidConnectionStateMachineLazy;
		private readonly Lazy<ICidPreferredLanguageSaveService> _cidPreferredLanguageSaveServiceLazy;
		private readonly Lazy<ICidTimezoneShiftSyncService> _cidTimezoneShiftSyncServiceLazy;
		private readonly Lazy<IConnectionErrorsPingService> _connectionErrorsPingServiceLazy;
		private readonly Lazy<LoginTimeoutErrorReporter> _loginTimeoutErrorReporterLazy;
		private readonly Lazy<IConnectionSupervisor> _connectionSupervisorLazy;
		private readonly Lazy<ICrossBrokerGuiSettingsLoadingMonitor> _crossBrokerGuiSettingsLoadingMonitorLazy;
		private readonly Lazy<IIsCreatingAnyTradingAccountValueSource> _isCreatingAnyTradingAccountValueSourceLazy;
		private readonly Lazy<MobileNetworkStateReconnectionSupervisor> _mobileNetworkStateReconnectionSupervisorLazy;
		private readonly Lazy<INotEnoughBalanceEventSource> _notEnoughBalanceEventSourceLazy;
		private readonly Lazy<INotEnoughMoneyDialogService> _notEnoughMoneyDialogServiceLazy;
		private readonly Lazy<OAuthLoginTimeoutErrorReporter> _oAuthLoginTimeoutErrorReporterLazy;
		private readonly Lazy<IPriceAlertsPopupService> _priceAlertsPopupServiceLazy;
		private readonly Lazy<IReconnectWhenCriticalSymbolPropertiesChangesService> _reconnectWhenCriticalSymbolPropertiesChangesServiceLazy;
		private readonly Lazy<SslCertificateErrorLogger> _sslCertificateErrorLoggerLazy;
		private readonly Lazy<ITradeCommandVibrationSupervisor> _tradeCommandVibrationSupervisorLazy;
		private readonly Lazy<ITradePopupsSupervisor> _tradePopupsSupervisorLazy;
		private readonly Lazy<IUserRegionChangedReconnectionSupervisor> _userRegionChangedReconnectionSupervisorLazy;
		private readonly Lazy<CIdProxyListSaverDaemon> _cIdProxyListSaverDaemonLazy;
		private readonly Lazy<ServerProxyListSaverDaemon> _serverProxyListSaverDaemonLazy;
		private readonly Lazy<EquityStopLossTriggeredPopupService> _equityStopLossTriggeredPopupServiceLazy;
		private readonly Lazy<IPushSystemBootstrapper> _pushSystemBootstrapperLazy;
		private readonly Lazy<IUserTimeOffsetMismatchMonitorService> _userTimeOffsetMismatchMonitorServiceLazy;
		private readonly Lazy<IDeprecatedOsWarningService> _deprecatedOsWarningServiceLazy;
		private readonly Lazy<IInvalidAccountsStateMonitor> _invalidAccountsStateMonitorLazy;
		private readonly Lazy<IOnTradingAccountDisableDisconnectionService> _onTradingAccountDisableDisconnectionServiceLazy;
		private readonly Lazy<IOnTradingAccountBrokerSuspendedDisconnectionService> _onTradingAccountBrokerSuspendedDisconnectionServiceLazy;
		private readonly Lazy<IPromptReviewDaemon> _promptReviewDaemonLazy;
		/// <summary>
		/// Read only in OnConnectedToServer, to decide whether the prompt review daemon is created
		/// at all.
		/// </summary>
		private readonly IBuildConfiguration _buildConfiguration;

		/// <summary>
		/// One-shot flags, one per stage. Each flag is set before its stage resolves anything, so a
		/// stage whose resolution throws part way is not retried by a later call.
		/// </summary>
		private bool _onBeforeConnectionStartedInitialized;
		private bool _onFirstConnectionToCidInitialized;
		private bool _onFirstConnectionToServerInitialized;

		/// <summary>
		/// These fields stay null until OnBeforeConnectionStarted runs; null! only silences the
		/// nullable warning, and reading one earlier gives null.
		/// </summary>
		private LoginTimeoutErrorReporter _loginTimeoutErrorReporter = null!;
		private ICIdAccountRegistrationObserver _cIdAccountRegistrationObserver = null!;
		private IAutoConnectDaemon _autoConnectDaemon = null!;
		private SslCertificateErrorLogger _sslCertificateErrorLogger = null!;
		private IIsCreatingAnyTradingAccountValueSource _isCreatingAnyTradingAccountValueSource = null!;
		private ICIdAndServerConnectionsReadyObserver _cIdAndServerConnectionsReadyObserver = null!;
		private IConnectionErrorsPingService _connectionErrorsPingService = null!;
		private OAuthLoginTimeoutErrorReporter _oAuthLoginTimeoutErrorReporter = null!;

		/// <summary>
		/// Filled by OnConnectedToServer; null before that stage has run.
		/// </summary>
		private IReconnectWhenCriticalSymbolPropertiesChangesService _reconnectWhenCriticalSymbolPropertiesChangesService = null!;
		private INotEnoughBalanceEventSource _notEnoughBalanceEventSource = null!;
		private INotEnoughMoneyDialogService _notEnoughMoneyDialogService = null!;
		private IPriceAlertsPopupService _priceAlertsPopupService = null!;
		private ITradeCommandVibrationSupervisor _tradeCommandVibrationSupervisor = null!;
		private ITradePopupsSupervisor _tradePopupsSupervisor = null!;
		private MobileNetworkStateReconnectionSupervisor _mobileNetworkStateReconnectionSupervisor = null!;

		/// <summary>
		/// Filled by OnConnectedToCid; null before that stage has run.
		/// </summary>
		private IUserRegionChangedReconnectionSupervisor _userRegionChangedReconnectionSupervisor = null!;
		private IConnectionSupervisor _connectionSupervisor = null!;
		private ICidTimezoneShiftSyncService _cidTimezoneShiftSyncService = null!;
		private ICidPreferredLanguageSaveService _cidPreferredLanguageSaveService = null!;
		private ICrossBrokerGuiSettingsLoadingMonitor _crossBrokerGuiSettingsLoadingMonitor = null!;
		private ICidConnectionStateMachine _cidConnectionStateMachine = null!;
		private IPushSystemBootstrapper _pushSystemBootstrapper = null!;
		private IUserTimeOffsetMismatchMonitorService _userTimeOffsetMismatchMonitorService = null!;
		private IDeprecatedOsWarningService _deprecatedOsWarningService = null!;
		private IInvalidAccountsStateMonitor _invalidAccountsStateMonitor = null!;
		private IOnTradingAccountDisableDisconnectionService _onTradingAccountDisableDisconnectionService = null!;
		private IOnTradingAccountBrokerSuspendedDisconnectionService _onTradingAccountBrokerSuspendedDisconnectionService = null!;

		/// <summary>
		///     Constructor
		/// </summary>
		public ConnectionDependentServicesInitializer(
			Lazy<LoginTimeoutErrorReporter> loginTimeoutErrorReporterLazy,
			Lazy<ICIdAccountRegistrationObserver> cIdAccountRegistrationObserverLazy,
			Lazy<IAutoConnectDaemon> autoConnectDaemonLazy,
			Lazy<SslCertificateErrorLogger> sslCertificateErrorLoggerLazy,
			Lazy<IIsCreatingAnyTradingAccountValueSource> isCreatingAnyTradingAccountValueSourceLazy,
			Lazy<ICIdAndServerConnectionsReadyObserver> cIdAndServerConnectionsReadyObserverLazy,
			Lazy<IConnectionErrorsPingService> connectionErrorsPingServiceLazy,
			Lazy<OAuthLoginTimeoutErrorReporter> oAuthLoginTimeoutErrorReporterLazy,
			Lazy<IReconnectWhenCriticalSymbolPropertiesChangesService> reconnectWhenCriticalSymbolPropertiesChangesServiceLazy,
			Lazy<INotEnoughBalanceEventSource> notEnoughBalanceEventSourceLazy,
			Lazy<INotEnoughMoneyDialogService> notEnoughMoneyDialogServiceLazy,
			Lazy<IPriceAlertsPopupService> priceAlertsPopupServiceLazy,
			Lazy<ITradeCommandVibrationSupervisor> tradeCommandVibrationSupervisorLazy,
			Lazy<ITradePopupsSupervisor> tradePopupsSupervisorLazy,
			Lazy<MobileNetworkStateReconnectionSupervisor> mobileNetworkStateReconnectionSupervisorLazy,
			Lazy<IUserRegionChangedReconnectionSupervisor> userRegionChangedReconnectionSupervisorLazy,
			Lazy<IConnectionSupervisor> connectionSupervisorLazy,
			Lazy<ICidTimezoneShiftSyncService> cidTimezoneShiftSyncServiceLazy,
			Lazy<ICidPreferredLanguageSaveService> cidPreferredLanguageSaveServiceLazy,
			Lazy<ICrossBrokerGuiSettingsLoadingMonitor> crossBrokerGuiSettingsLoadingMonitorLazy,
			Lazy<ICidConnectionStateMachine> cidConnectionStateMachineLazy,
			Lazy<CIdProxyListSaverDaemon> cIdProxyListSaverDaemonLazy,
			Lazy<ServerProxyListSaverDaemon> serverProxyListSaverDaemonLazy,
			Lazy<EquityStopLossTriggeredPopupService> equityStopLossTriggeredPopupServiceLazy,
			Lazy<IPushSystemBootstrapper> pushSystemBootstrapperLazy,
			Lazy<IUserTimeOffsetMismatchMonitorService> userTimeOffsetMismatchMonitorServiceLazy,
			Lazy<IDeprecatedOsWarningService> deprecatedOsWarningServiceLazy,
			Lazy<IInvalidAccountsStateMonitor> invalidAccountsStateMonitorLazy,
			Lazy<IOnTradingAccountDisableDisconnectionService> onTradingAccountDisableDisconnectionServiceLazy,
			Lazy<IOnTradingAccountBrokerSuspendedDisconnectionService> onTradingAccountBrokerSuspendedDisconnectionServiceLazy,
			Lazy<IPromptReviewDaemon> promptReviewDaemonLazy,
			IBuildConfiguration buildConfiguration) {
			// Only the wrappers are stored; no service's construction runs here, so every
			// dependency cost is deferred to the stage that needs it.
			_loginTimeoutErrorReporterLazy = loginTimeoutErrorReporterLazy;
			_cIdAccountRegistrationObserverLazy = cIdAccountRegistrationObserverLazy;
			_autoConnectDaemonLazy = autoConnectDaemonLazy;
			_sslCertificateErrorLoggerLazy = sslCertificateErrorLoggerLazy;
			_isCreatingAnyTradingAccountValueSourceLazy = isCreatingAnyTradingAccountValueSourceLazy;
			_cIdAndServerConnectionsReadyObserverLazy = cIdAndServerConnectionsReadyObserverLazy;
			_connectionErrorsPingServiceLazy = connectionErrorsPingServiceLazy;
			_oAuthLoginTimeoutErrorReporterLazy = oAuthLoginTimeoutErrorReporterLazy;
			_reconnectWhenCriticalSymbolPropertiesChangesServiceLazy = reconnectWhenCriticalSymbolPropertiesChangesServiceLazy;
			_notEnoughBalanceEventSourceLazy = notEnoughBalanceEventSourceLazy;
			_notEnoughMoneyDialogServiceLazy = notEnoughMoneyDialogServiceLazy;
			_priceAlertsPopupServiceLazy = priceAlertsPopupServiceLazy;
			_tradeCommandVibrationSupervisorLazy = tradeCommandVibrationSupervisorLazy;
			_tradePopupsSupervisorLazy = tradePopupsSupervisorLazy;
			_mobileNetworkStateReconnectionSupervisorLazy = mobileNetworkStateReconnectionSupervisorLazy;
			_userRegionChangedReconnectionSupervisorLazy = userRegionChangedReconnectionSupervisorLazy;
			_connectionSupervisorLazy = connectionSupervisorLazy;
			_cidTimezoneShiftSyncServiceLazy = cidTimezoneShiftSyncServiceLazy;
			_cidPreferredLanguageSaveServiceLazy = cidPreferredLanguageSaveServiceLazy;
			_crossBrokerGuiSettingsLoadingMonitorLazy = crossBrokerGuiSettingsLoadingMonitorLazy;
			_cidConnectionStateMachineLazy = cidConnectionStateMachineLazy;
			_cIdProxyListSaverDaemonLazy = cIdProxyListSaverDaemonLazy;
			_serverProxyListSaverDaemonLazy = serverProxyListSaverDaemonLazy;
			_equityStopLossTriggeredPopupServiceLazy = equityStopLossTriggeredPopupServiceLazy;
			_pushSystemBootstrapperLazy = pushSystemBootstrapperLazy;
			_userTimeOffsetMismatchMonitorServiceLazy = userTimeOffsetMismatchMonitorServiceLazy;
			_deprecatedOsWarningServiceLazy = deprecatedOsWarningServiceLazy;
			_invalidAccountsStateMonitorLazy = invalidAccountsStateMonitorLazy;
			_onTradingAccountDisableDisconnectionServiceLazy = onTradingAccountDisableDisconnectionServiceLazy;
			_onTradingAccountBrokerSuspendedDisconnectionServiceLazy = onTradingAccountBrokerSuspendedDisconnectionServiceLazy;
			_promptReviewDaemonLazy = promptReviewDaemonLazy;
			_buildConfiguration = buildConfiguration;
		}

		/// <inheritdoc />
		public void OnBeforeConnectionStarted() {
			// Second and later calls return at once, so a reconnect that calls this again resolves
			// and starts nothing new.
			if (_onBeforeConnectionStartedInitialized)
				return;
			_onBeforeConnectionStartedInitialized = true;

			// Reading .Value creates each service on first access, in the order listed; any work a
			// service does on creation happens at this point.
			_loginTimeoutErrorReporter = _loginTimeoutErrorReporterLazy.Value;
			_cIdAccountRegistrationObserver = _cIdAccountRegistrationObserverLazy.Value;
			_autoConnectDaemon = _autoConnectDaemonLazy.Value;
			_sslCertificateErrorLogger = _sslCertificateErrorLoggerLazy.Value;
			_isCreatingAnyTradingAccountValueSource = _isCreatingAnyTradingAccountValueSourceLazy.Value;
			_cIdAndServerConnectionsReadyObserver = _cIdAndServerConnectionsReadyObserverLazy.Value;
			_connectionErrorsPingService = _connectionErrorsPingServiceLazy.Value;
			_oAuthLoginTimeoutErrorReporter = _oAuthLoginTimeoutErrorReporterLazy.Value;
			// The proxy lists that come in are kept, so that the next start connects through them.
			_ = _cIdProxyListSaverDaemonLazy.Value;
			// Like the line above, the discard forces creation through .Value without storing the
			// service in a field of this class.
			_ = _serverProxyListSaverDaemonLazy.Value;
			// The push token goes to the server (unauthorized first, then with the user), and pushes are shown.
			_pushSystemBootstrapper = _pushSystemBootstrapperLazy.Value;
			// Start runs right after resolution, so push setup begins before any connection
			// exists; the other services in this stage get no start call from this class.
			_pushSystemBootstrapper.Start();
		}

		/// <inheritdoc />
		public void OnConnectedToServer() {
			// Guarded separately from the other stages, so the server stage runs once regardless
			// of how often or in what order the CId and pre-connection stages are called.
			if (_onFirstConnectionToServerInitialized)
				return;
			_onFirstConnectionToServerInitialized = true;

			// None of the services resolved in this stage gets an explicit start call here;
			// reading .Value is the only step this class performs for them.
			_reconnectWhenCriticalSymbolPropertiesChangesService = _reconnectWhenCriticalSymbolPropertiesChangesServiceLazy.Value;
			_notEnoughBalanceEventSource = _notEnoughBalanceEventSourceLazy.Value;
			_notEnoughMoneyDialogService = _notEnoughMoneyDialogServiceLazy.Value;
			_priceAlertsPopupService = _priceAlertsPopupServiceLazy.Value;
			_tradeCommandVibrationSupervisor = _tradeCommandVibrationSupervisorLazy.Value;
			_tradePopupsSupervisor = _tradePopupsSupervisorLazy.Value;
			_mobileNetworkStateReconnectionSupervisor = _mobileNetworkStateReconnectionSupervisorLazy.Value;
			// The prompts of a running app (time zone, outdated OS) and the account watchers start with the
			// first server connection, once the app's screens are set.
			_userTimeOffsetMismatchMonitorService = _userTimeOffsetMismatchMonitorServiceLazy.Value;
			_deprecatedOsWarningService = _deprecatedOsWarningServiceLazy.Value;
			_invalidAccountsStateMonitor = _invalidAccountsStateMonitorLazy.Value;
			_onTradingAccountDisableDisconnectionService = _onTradingAccountDisableDisconnectionServiceLazy.Value;
			_onTradingAccountBrokerSuspendedDisconnectionService = _onTradingAccountBrokerSuspendedDisconnectionServiceLazy.Value;
			// Closed deals with a profit ask for a review from now on, where the build shows the prompt.
			if (_buildConfiguration.ShowPromptReview)
				_ = _promptReviewDaemonLazy.Value;
		}

		/// <inheritdoc />
		public void OnConnectedToCid() {
			// Independent of the server flag: the CId stage can run before or after the server
			// stage, and each runs at most once.
			if (_onFirstConnectionToCidInitialized)
				return;
			_onFirstConnectionToCidInitialized = true;

			// The state machine and the two supervisors are only resolved here; this class calls
			// nothing on them afterwards.
			_cidConnectionStateMachine = _cidConnectionStateMachineLazy.Value;
			_userRegionChangedReconnectionSupervisor = _userRegionChangedReconnectionSupervisorLazy.Value;
			_connectionSupervisor = _connectionSupervisorLazy.Value;

			_cidTimezoneShiftSyncService = _cidTimezoneShiftSyncServiceLazy.Value;
			// Start follows resolution directly, so the timezone sync begins with the first CId
			// connection and is not started again on later connections.
			_cidTimezoneShiftSyncService.Start();

			_cidPreferredLanguageSaveService = _cidPreferredLanguageSaveServiceLazy.Value;
			// Whether the language is actually loaded from the profile is decided inside the
			// service; this class makes the call once, on the first CId connection.
			_cidPreferredLanguageSaveService.StartLoadingLanguageFromProfileIfRequired();

			// Resolved only, with no start call from this class; like the other stored services,
			// the field keeps a reference to the instance.
			_crossBrokerGuiSettingsLoadingMonitor = _crossBrokerGuiSettingsLoadingMonitorLazy.Value;
			// A follower stopped by its equity stop loss is told of wherever the user is in the app.
			_ = _equityStopLossTriggeredPopupServiceLazy.Value;
		}
	}
}
