/*
 * Coordinates two sessions, the CId session and the trading server connection, for callers that
 * log in, log out or switch trader accounts. Each login entry point first tells the
 * connection-dependent services initializer that a connection is starting. It then either
 * delegates to the CId manager, or records the desired account and broker configuration and
 * restarts the server connection, returning a promise built on the server connection manager. The
 * desired account storage and broker configuration repository are the shared state: they are
 * written before a server restart and cleared on logout, account creation and reset. The
 * constructor subscribes to CId and server events, and Dispose removes those subscriptions.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.Parameters;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories;
using Mobile.Domain.User;
using Mobile.Infrastructure.Server.Account;
using Mobile.Infrastructure.Server.Connection.Actions;
using Core.Tools.Application.Instrumentation.Log;
using Log = Mobile.Domain.Logging.Log;

namespace Mobile.Infrastructure.Server.Managers
{
    [Export(typeof(IConnectionManager))]
    public class ConnectionManager : IConnectionManager
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ConnectionManager");

        private readonly ICIdAuthCredentialsResetChecker _cIdAuthCredentialsResetChecker;

        private readonly ICIdMainConnectionManager _cIdMainConnectionManager;

        private readonly IConnectionDependentServicesInitializer _connectionDependentServicesInitializer;

        /// <summary>
        /// Lazy, so the storage is resolved only on the first Value access; the constructor never
        /// touches it.
        /// </summary>
        private readonly Lazy<IDesiredAccountStorage> _desiredAccountStorageLazy;

        private readonly IDesiredBrokerConfigurationRepository _desiredBrokerConfigurationRepository;

        private readonly IServerConnectionManager _serverConnectionManager;

        public ConnectionManager(IServerConnectionManager serverConnectionManager, 
            ICIdMainConnectionManager cIdMainConnectionManager,
            ICIdAuthCredentialsResetChecker cIdAuthCredentialsResetChecker,
            IConnectionDependentServicesInitializer connectionDependentServicesInitializer,
            Lazy<IDesiredAccountStorage> desiredAccountStorageLazy,
            IDesiredBrokerConfigurationRepository desiredBrokerConfigurationRepository)
        {
            _serverConnectionManager = serverConnectionManager;
            _cIdMainConnectionManager = cIdMainConnectionManager;
            _cIdAuthCredentialsResetChecker = cIdAuthCredentialsResetChecker;
            _connectionDependentServicesInitializer = connectionDependentServicesInitializer;
            _desiredAccountStorageLazy = desiredAccountStorageLazy;
            _desiredBrokerConfigurationRepository = desiredBrokerConfigurationRepository;

            // The sources hold delegates to this instance until Dispose unsubscribes, so the three
            // handlers stay attached for the lifetime of those sources.
            _cIdMainConnectionManager.LoginError += OnCIdConnectionLoginError;
            _cIdMainConnectionManager.LoggedIn += OnLoggedInToCid;
            _serverConnectionManager.Authenticated += OnAuthenticatedToServer;
        }

        /// <summary>
        /// Affects only the CId session; the server connection and the stored desired account are
        /// left as they are.
        /// </summary>
        public void DisconnectFromCId(DisconnectReason disconnectReason)
        {
            _logger.Info($"DisconnectFromCId reason: {disconnectReason}");
            
            _cIdMainConnectionManager.Disconnect(disconnectReason);
        }

        public void ResetServerConnection()
        {
            // Both stores are cleared before Restart, the same order the login methods use when
            // writing them, so Restart runs with no desired account or broker configuration
            // recorded.
            _desiredAccountStorageLazy.Value.Reset();
            _desiredBrokerConfigurationRepository.Reset();
            _serverConnectionManager.Restart();
        }

        /// <summary>
        /// Restarts only when the removed account is the stored desired one: with a stored id of
        /// 42, removing 42 restarts and removing 7 does nothing. The stored id itself is not
        /// cleared here.
        /// </summary>
        public void ReconnectToAnotherAccountIfNeeded(long removedAccountId)
        {
            var storedAccountId = _desiredAccountStorageLazy.Value.DesiredCtidTraderAccountId;

            if (storedAccountId == removedAccountId)
            {
                _serverConnectionManager.Restart();
            }
        }

        public void DisconnectFromServer(DisconnectReason disconnectReason)
        {
            _logger.Info($"DisconnectFromServer reason: {disconnectReason}");
            _serverConnectionManager.Disconnect(disconnectReason);
        }

        public async Task LogOutFromCIdAndServerButWaitCIdConnectionAppeared()
        {
            _logger.Info($"dropping cid and server connection");
            // Blocks until the CId status provider reports ready, so the logout below never runs
            // before a CId connection has appeared.
            await this.CId.ReadyAsync();
            await LogOutFromCIdAndServer(DisconnectReason.UserInitiated);
        }

        public IPromise<AuthenticationActionResult> LoginToServerWithCreatedAccount(ICIdTraderAccount cIdTraderAccount)
        {
            // The stores are cleared, and the desired account is then set through the CId manager
            // by id rather than written to storage here; no broker configuration is recorded for a
            // created account.
            _desiredAccountStorageLazy.Value.Reset();
            _desiredBrokerConfigurationRepository.Reset();

            _cIdMainConnectionManager.VerifyCreatedAccountIsReadyAndSetAsDesired(cIdTraderAccount.CtidTraderAccountId);

            _logger.Info($"LoginToServer login: {cIdTraderAccount.TraderLogin}");

            OnBeforeConnectionStarted();

            _serverConnectionManager.Restart();

            // Built after Restart and wrapping the server connection manager; how it completes is
            // defined by LoginToServerPromise.
            return new LoginToServerPromise(_serverConnectionManager);
        }
        
        public IPromise<AuthenticationActionResult> LoginToServerWithExistingAccount(ICIdTraderAccount cIdTraderAccount)
        {
            // The interface type has no operator overload, so this is reference equality: a
            // different object for the same account does not match and leads to a full restart.
            if (_serverConnectionManager.CurrentTraderAccount == cIdTraderAccount)
            {
                _logger.Info($"LoginToServer login: {cIdTraderAccount.TraderLogin} already logged in or logging in");

                // Returns an already-completed promise without notifying the initializer or
                // restarting.
                return Promise.WithResult(new AuthenticationActionResult(cIdTraderAccount));
            }

            _logger.Info($"LoginToServer login: {cIdTraderAccount.TraderLogin}");

            // The initializer is told first, then the desired account and broker are stored, and
            // only then is the server restarted.
            OnBeforeConnectionStarted();
            
            _desiredAccountStorageLazy.Value.SetDesiredCtidTraderAccountId(cIdTraderAccount.CtidTraderAccountId);
            _desiredBrokerConfigurationRepository.SetDesiredBrokerConfiguration(cIdTraderAccount.BrokerName);

            _serverConnectionManager.Restart();

            return new LoginToServerPromise(_serverConnectionManager);
        }

        /// <summary>
        /// Server and CId expose the same two managers, narrowed to their status-provider
        /// interfaces.
        /// </summary>
        public IServerConnectionStatusProvider Server => _serverConnectionManager;

        public ICIdMainConnectionStatusProvider CId => _cIdMainConnectionManager;

        public async Task<CIdTokenAuthenticationResult> LoginToCId(string authToken)
        {
            // Each of the four CId entry points calls OnBeforeConnectionStarted before contacting
            // the CId manager.
            OnBeforeConnectionStarted();

            return await _cIdMainConnectionManager.LoginWithToken(authToken);
        }

        public Task<CIdExternalTokenAuthenticationResult> LoginToCIdWithExternalToken(string externalToken, ExternalTokenType externalTokenType, bool keepLoggedIn)
        {
            OnBeforeConnectionStarted();

            return _cIdMainConnectionManager.SignInWithExternalToken(externalToken, externalTokenType, keepLoggedIn);
        }

        public Task<CIdCredentialsAuthenticationResult> LoginToCIdWithCredentials(string login, string password, bool keepLoggedIn)
        {
            OnBeforeConnectionStarted();

            return _cIdMainConnectionManager.SignInWithCredentials(login, password, keepLoggedIn);
        }

        public Task<CIdSignUpResult> SignUpToCId(string email, string password, bool reconnectAutomatically)
        {
            OnBeforeConnectionStarted();

            return _cIdMainConnectionManager.SignUp(email, password, reconnectAutomatically);
        }

        public async Task LogOutFromCIdAndServer(DisconnectReason reason)
        {
            _logger.Info("[XT-10261] ConnectionManager.LogOutFromCId() called");

            // Stores are cleared before the CId logout is awaited; if LogOut throws, the server is
            // neither disconnected nor restarted.
            _desiredAccountStorageLazy.Value.Reset();
            _desiredBrokerConfigurationRepository.Reset();

            await _cIdMainConnectionManager.LogOut();

            // The server is disconnected with the caller's reason and then immediately restarted,
            // now with no desired account stored.
            DisconnectFromServer(reason);
            _serverConnectionManager.Restart();
        }

        private void OnAuthenticatedToServer(AuthenticatedArgs obj)
        {
            _connectionDependentServicesInitializer.OnConnectedToServer();
        }

        private void OnLoggedInToCid(CIdLoggedInEventArgs obj)
        {
            _connectionDependentServicesInitializer.OnConnectedToCid();
        }

        private void OnBeforeConnectionStarted()
        {
            _connectionDependentServicesInitializer.OnBeforeConnectionStarted();
        }

        /// <summary>
        /// Only errors the checker classifies as needing a credential reset have any effect. Those
        /// disconnect the server with ResetCredentialsError, and the CId session is not touched
        /// here.
        /// </summary>
        private void OnCIdConnectionLoginError(Error error)
        {
            var shouldReset = _cIdAuthCredentialsResetChecker.ShouldResetCredentials(error);

            if (!shouldReset)
            {
                return;
            }

            DisconnectFromServer(DisconnectReason.ResetCredentialsError);
        }

        /// <summary>
        /// Only detaches the three event handlers; no connection is closed.
        /// </summary>
        public void Dispose()
        {
            _cIdMainConnectionManager.LoginError -= OnCIdConnectionLoginError;
            _cIdMainConnectionManager.LoggedIn -= OnLoggedInToCid;
            _serverConnectionManager.Authenticated -= OnAuthenticatedToServer;
        }
    }
}
